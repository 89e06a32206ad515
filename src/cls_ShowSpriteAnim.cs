/*
 * Plays a one-shot fade on a sprite and/or a label, moving and scaling them while an iTween value
 * runs, then destroys or deactivates the object.
 */
using UnityEngine;

public class cls_ShowSpriteAnim : MonoBehaviour {
	public UISprite spriteAnim;
	public UILabel labelAnim;
	public float f_delayTime;
	public float f_moveUpSpeed;
	public float f_moveRightSpeed;
	public float f_scaleSpeed;
	public bool isDestroyComplete = true;
	public bool b_isAlpha = true;
	public float f_aniTime = 0.5f;
	// Use this for initialization
	void Start () {
		// Runs from 1 to 0 over f_aniTime after f_delayTime; the completion callback is picked
		// once here, so changing isDestroyComplete later has no effect.
		iTween.ValueTo(gameObject, iTween.Hash ("from", 1, "to", 0,
		                                         "onupdate", "UpdateAnim",
		                                         "time", f_aniTime,
		                                         "delay", f_delayTime,
		                                         "oncomplete", isDestroyComplete ? "DestroyItSelf" : "DesableItSelf"));
	}

	/// <summary>
	/// alpha is the tween value; moves use Time.deltaTime, so speeds are per second, and
	/// f_scaleSpeed 2 over a 0.5 s tween adds about 1 to each axis. Either target may be
	/// unassigned.
	/// </summary>
	void UpdateAnim (float alpha) {
		if (spriteAnim) {
			if (f_moveUpSpeed != 0)
				spriteAnim.transform.Translate (Vector3.up * f_moveUpSpeed * Time.deltaTime);
			if (f_moveRightSpeed != 0)
				spriteAnim.transform.Translate (Vector3.right * f_moveRightSpeed * Time.deltaTime);
			if (f_scaleSpeed != 0)
				spriteAnim.transform.localScale += Vector3.one * f_scaleSpeed * Time.deltaTime;
			if (b_isAlpha)
				spriteAnim.alpha = alpha;
		}
		if (labelAnim) {
			if (f_moveUpSpeed != 0)
				labelAnim.transform.Translate (Vector3.up * f_moveUpSpeed * Time.deltaTime);
			if (f_moveRightSpeed != 0)
				labelAnim.transform.Translate (Vector3.right * f_moveRightSpeed * Time.deltaTime);
			if (f_scaleSpeed != 0)
				labelAnim.transform.localScale += Vector3.one * f_scaleSpeed * Time.deltaTime;
			if (b_isAlpha)
				labelAnim.alpha = alpha;
		}

	}
	void DestroyItSelf () {
		Destroy (gameObject);
	}
	void DesableItSelf () {
		gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
