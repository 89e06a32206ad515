/*
 * Animates a UISprite as a looping fire flipbook. It swaps the sprite name every frameDelta
 * seconds.
 */
using UnityEngine;

public class FireScreen : MonoBehaviour {
	private UISprite thisSpite;
	
	private string curSpriteName;					
	private float f_Time;
	private float i_Index;

	private float frameDelta = 0.1f;

	// Use this for initialization
	void Start () {
		thisSpite = GetComponent<UISprite>();
		// Integer Range excludes the maximum, so the start frame is 0 to 9, which desynchronises
		// several fires.
		i_Index = UnityEngine.Random.Range (0,10); 
	}
	
	// Update is called once per frame
	void Update () {
		f_Time +=Time.deltaTime;

		if (f_Time > frameDelta) {
			f_Time=0;
			i_Index++;

			// The index runs 0 to 10 and then wraps to 0. Index 3, for example, gives "fire02_03".
			if (i_Index > 10) {
				i_Index = 0;
			}
			curSpriteName = "fire02_0"+i_Index;
			thisSpite.spriteName  = curSpriteName;
			
		}

	}
}
