/*
 * Throws an object on a one-second arc toward a target while shrinking it, and destroys it once it
 * drops below a height of -0.1. SetTarget supplies the launch velocity; without that call the
 * object only falls.
 */
using UnityEngine;

public class TransObjectController : MonoBehaviour {
	private	Vector3 vec_InitialSpeed;
	private float f_Gravity = 10;
	private float f_UseTime = 1.0f;
	private float f_TargetSize = 0.1f;
	private float f_CurSclaeTime = 1.0f;
	// Update is called once per frame
	void Update ()
	{
			// The scale is f_TargetSize plus the remaining time, so it shrinks from 1.1 to 0.1
			// over the first second.
			if(f_CurSclaeTime > 0)
			{
				f_CurSclaeTime -= Time.deltaTime;
				transform.localScale = new Vector3(f_TargetSize + f_CurSclaeTime,
				                f_TargetSize + f_CurSclaeTime,
				                f_TargetSize + f_CurSclaeTime);
			}
			vec_InitialSpeed -= Vector3.up * f_Gravity * Time.deltaTime;
			transform.position += vec_InitialSpeed * Time.deltaTime;
			if(transform.position.y < -0.1f)
			{
					Destroy(this.gameObject);
			}
	}

	public void SetTarget(GameObject target)
	{
        // The horizontal speed covers the offset in f_UseTime. The vertical speed g/(2t) = 10/2 =
        // 5 returns the object to its start height at t = 1 s, since 5×1 − ½×10×1² = 0.
        vec_InitialSpeed = new Vector3(
            (target.transform.position - transform.position).x / f_UseTime,
                                       f_Gravity / (2.0f * f_UseTime),
               (target.transform.position - transform.position).z / f_UseTime);
	}
}
