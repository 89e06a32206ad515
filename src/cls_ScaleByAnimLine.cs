/*
 * Plays a timed scale pulse: PlayAnim starts a countdown, each Update scales by the curve, and the
 * end restores the scale taken in Start.
 */
using UnityEngine;

public class cls_ScaleByAnimLine : MonoBehaviour {
	public AnimationCurve animCurve;
	private float f_animTime;
	private float f_allTime;
	private Vector3 vec_orgLocalScale;
	private bool isDeleteFinish;
	public void PlayAnim (float f_time = 1f, bool isDelete = false) {
		isDeleteFinish = isDelete;
		f_allTime = f_animTime = f_time;
	}

	// Use this for initialization
	void Start () {
		vec_orgLocalScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		f_animTime -= Time.deltaTime;
		if (f_animTime <= 0) {
			transform.localScale = vec_orgLocalScale;
			if (isDeleteFinish) {
				Destroy (this);
			} 

		} else {
			// The curve is read from 1 down to 0: with f_time 2, after 0.5 s it is evaluated at
			// 0.75; results at or below zero become 0.01.
			float l_scaleRate = animCurve.Evaluate(f_animTime/f_allTime);
			l_scaleRate = l_scaleRate > 0 ? l_scaleRate : 0.01f;
			transform.localScale = vec_orgLocalScale * l_scaleRate;
		}
	}
}
