/*
 * Jitters the object around its Start local position, picking a new random X/Z offset about every
 * 0.03 s.
 */
using UnityEngine;

public class FoodController : MonoBehaviour {

	private float f_CurInterval = 0f;
	private float f_ShakeLimitX = 0.02f;
	private float f_ShakeLimitZ = 0.02f;
	private float f_ShakeInterval = 0.03f;

	private Vector3 vec_Position = new Vector3();

	// Use this for initialization
	void Start () {

		vec_Position = transform.localPosition;

	}


	// Update is called once per frame
	void Update () {

		f_CurInterval += Time.deltaTime;
		if(f_CurInterval > f_ShakeInterval){
			float x = UnityEngine.Random.value;
			float z = UnityEngine.Random.value;
			// Random.value is 0 to 1, so offsets go only toward +X and +Z, at most 0.02; each is
			// added to the stored base, so they never drift.
			transform.localPosition = vec_Position + new Vector3(x * f_ShakeLimitX ,0,z * f_ShakeLimitZ);
			f_CurInterval = 0;

		}


	}
}
