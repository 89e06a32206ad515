/*
 * Spawns one bat each time a player enters this trigger volume, and draws the volume in green when
 * it is selected in the editor. b_Tricked is set on entry and cleared on the player's exit, so the
 * area fires again only after the player has left.
 */
using UnityEngine;

public class Bat_Area : MonoBehaviour {
	private bool b_Tricked;

	void OnDrawGizmosSelected()
	{
		Matrix4x4 mx = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
		
		Gizmos.matrix = mx;
		Gizmos.color = new Color(0, 1, 0, 0.5f);
		// Position and rotation come from the matrix, which has unit scale, while the cube's size
		// comes from localScale.
		Gizmos.DrawCube(Vector3.zero, transform.localScale);
	}

	void OnTriggerEnter (Collider other)
	{
		if(!b_Tricked  && other.tag == "Player")
		{
            GameObject tempObj = AssetLoadManager.GetThis().InstantiateObject("Tr_Bat_01", Vector3.zero);
			Vector3 vec_DirectionXZ = new Vector3(Camera.main.transform.forward.x,0,Camera.main.transform.forward.z).normalized;
			// The bat appears five units from the player along the camera's flattened forward
			// turned 45 degrees about the up axis, and three units up.
			tempObj.transform.position = other.transform.position + Quaternion.AngleAxis(45,Vector3.up)* vec_DirectionXZ * 5 + Vector3.up*3;
			tempObj.GetComponent<Bat_Attack>().vec_Direction = 
				(other.transform.position - tempObj.transform.position + other.rigidbody.velocity.normalized).normalized;
			b_Tricked = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if(b_Tricked && other.tag == "Player")
		{
			b_Tricked = false;
		}
	}
}
