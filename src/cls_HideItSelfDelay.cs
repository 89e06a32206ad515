using UnityEngine;

public class cls_HideItSelfDelay : MonoBehaviour 
{
	private float f_CurrentCountDownTime;

	public float f_DelayTime = 1f;

	// Use this for initialization
	void Start () 
	{
		// Start runs only once, so the countdown is first armed here.
		f_CurrentCountDownTime = f_DelayTime;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (f_CurrentCountDownTime <= 0) 
		{
			// Reset before hiding so that re-enabling the object gives a full delay again.
			f_CurrentCountDownTime = f_DelayTime;
			gameObject.SetActive (false);
		}
		else
			f_CurrentCountDownTime -= Time.deltaTime;
	}
}
