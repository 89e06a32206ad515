/*
 * Trigger area that spawns a Tr_Mouse_01 object near the player on entry and aims it toward the
 * player's path. The b_Tricked flag allows one spawn per visit and resets when the player leaves.
 */
using UnityEngine;

public class Mouse_Area : MonoBehaviour {

	bool b_Tricked;

	void OnDrawGizmosSelected() {
		// The gizmo cube is drawn in the object's own position and rotation, and the local scale
		// gives the cube's size.
		Matrix4x4 m = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
		Gizmos.matrix = m;
		Gizmos.color = new Color (1.0f, 0.0f, 0.0f, 0.5f);
		Gizmos.DrawCube(Vector3.zero, transform.localScale);
	}

	void OnTriggerEnter(Collider other) {
		if (!b_Tricked) {
			if (other.tag == "Player") {
				GameObject m_Mouse=AssetLoadManager.GetThis().InstantiateObject("Tr_Mouse_01",Vector3.zero);

				// The camera's forward direction is flattened onto the horizontal plane so the
				// spawn point stays level with the player.
				Vector3 v_Forward=new Vector3(Camera.main.transform.forward.x,0,Camera.main.transform.forward.z).normalized;
				// The flat forward direction is yawed 45° about up and pushed out 5 units. For
				// example, a forward of (0,0,1) becomes about (0.707,0,0.707)*5.
				m_Mouse.transform.position=other.transform.position+Quaternion.AngleAxis(45,Vector3.up)*v_Forward*5;
				// The spawned object is aimed at a point 2 units ahead of the player along the
				// player's velocity direction, so the player collider needs a rigidbody.
				m_Mouse.transform.forward=(other.transform.position-m_Mouse.transform.position+other.rigidbody.velocity.normalized*2).normalized;

				b_Tricked=true;

			}
		}
	}

	void OnTriggerExit(Collider other){
		if (b_Tricked) {
			if(other.tag == "Player"){
				b_Tricked=false;
			}
		}
	}
}
