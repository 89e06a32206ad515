using UnityEngine;

public class FoodPiecesController : MonoBehaviour {

	/// <summary>
	/// Seconds before the piece removes itself.
	/// </summary>
	private float f_DestoryTime = 3f;

	// Update is called once per frame
	void Update () {

		f_DestoryTime -= Time.deltaTime;
		if(f_DestoryTime <= 0){
			Destroy(gameObject);
		}

	}
}
