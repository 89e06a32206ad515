using UnityEngine;

public class CrashedObjectController : MonoBehaviour {

	/// <summary>
	/// Seconds before the piece removes itself.
	/// </summary>
	private float f_DestroyTime = 4.0f;

	// Update is called once per frame
	void Update () {

		f_DestroyTime -= Time.deltaTime;
		if(f_DestroyTime < 0){
			Destroy(gameObject);
		}
	
	}

}
