/*
 * Keeps the collider solid for its first two seconds, then makes it a trigger. When a
 * Player-tagged collider enters, each child gets a gravity rigidbody, a half-size box collider and
 * a timed self-destroyer, and is detached before this object is destroyed.
 */
using UnityEngine;

public class BinController : MonoBehaviour {

	private bool b_Trigger = false;
	private float f_TriggerTime = 2.0f;

	// Use this for initialization
	void Start () {

		collider.isTrigger = false;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(b_Trigger == false){
			f_TriggerTime -= Time.deltaTime;
			if(f_TriggerTime < 0){
				collider.isTrigger = true;
				b_Trigger = true;
			}
		}

	}


	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			foreach(Transform t in gameObject.transform){
				t.gameObject.AddComponent<Rigidbody>();
				t.gameObject.rigidbody.useGravity = true;
				t.gameObject.AddComponent<BoxCollider>();
				t.gameObject.GetComponent< BoxCollider>().size *= 0.5f;
				t.gameObject.AddComponent<CrashedObjectController>();
			}
			gameObject.transform.DetachChildren();
			Destroy(gameObject);
		}
	}
	
}
