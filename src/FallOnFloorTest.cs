/*
 * Adds a collider to a falling piece once it drops low enough, and destroys the piece after a
 * fixed lifetime.
 */
using UnityEngine;

public class FallOnFloorTest : MonoBehaviour {

	private bool b_IsAdd = false;
    private float f_DestroyTime = 10;
	// Update is called once per frame
	void Update () {
        // The flag makes the collider and density change happen once, the first frame y is below
        // 0.4.
        if (!b_IsAdd)
	    {
	        if (transform.position.y < 0.4f)
	        {
                gameObject.AddComponent<BoxCollider>();
                rigidbody.SetDensity(10);
	            b_IsAdd = true;
	        }
	    }
        // The 10-second countdown runs from the first Update whether or not the piece has landed.
        f_DestroyTime -= Time.deltaTime;
	    if (f_DestroyTime < 0)
	    {
	        Destroy(gameObject);
	    }
	}
}
