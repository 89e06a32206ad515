/*
 * Slows a rigidbody a little each frame as simple friction, and stops it once it is nearly still.
 */
using UnityEngine;

public class FrictionSimulation : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if (this.rigidbody.velocity.magnitude > 0.05f) {
			// An impulse of mass×deltaTime changes velocity by deltaTime, which is roughly 1
			// unit/s² of deceleration.
			this.rigidbody.AddForce(-this.rigidbody.velocity.normalized * this.rigidbody.mass * Time.deltaTime, ForceMode.Impulse);
		}
		else {
			this.rigidbody.velocity = Vector3.zero;
		}
	}
}
