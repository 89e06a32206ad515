/*
 * Logs the tag of every collider that enters this object's trigger.
 */
using UnityEngine;

public class CameraChange : MonoBehaviour {
	
	void OnTriggerEnter( Collider other )
	{
		Debug.Log(other.gameObject.tag);
		if(other.gameObject.tag == "Player")
		{
		}
	}
}
