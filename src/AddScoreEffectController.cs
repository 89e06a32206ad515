/*
 * Spawns a temporary object under the given parent, or under the main camera, and runs a timed
 * sequence in Update: hold for 0.5 s, slide from start to end over 0.5 s, hold for 1 s, then
 * destroy itself.
 */
using UnityEngine;

public class AddScoreEffectController : MonoBehaviour {

	private Vector3 vec3From;
	private Vector3 vec3To;
	private float f_Time;
	private int state;//0:fadeIn ,1:move ,2:FadeOut

	public static void ShowAddScoreEffect(Transform parent = null)
	{
		ShowAddScoreEffect(Vector3.zero, Vector3.zero, parent);
	}

	public static void ShowAddScoreEffect(Vector3 vec3From ,Vector3 vec3To, Transform parent = null)
	{
		GameObject go = new GameObject("AddScoreEffect");
		go.AddComponent<AddScoreEffectController>().Intian(vec3From, vec3To, parent);
	}
	public void Intian(Vector3 From ,Vector3 To, Transform parent = null)
	{
		vec3From = From;
		vec3To = To;
		if(parent==null)
		{
			this.transform.parent = Camera.mainCamera.transform;

		}else
		{
			this.transform.parent = parent;
		}
		this.transform.localPosition = From;
		f_Time = 0.5f;
		state = 0;
	}
	void ShowItSelf()
	{
		transform.GetChild(0).active = true;
	}
	void DestroyItSelf()
	{
		GameObject.Destroy(this.gameObject);
	}
	void Update()
	{

		f_Time -= Time.deltaTime;
		if(state == 1)
		{
			// t falls from 1 to 0, so the position runs from vec3From to vec3To; Lerp clamps a
			// negative t, so the move ends exactly on vec3To.
			this.transform.localPosition = Vector3.Lerp(vec3To, vec3From, f_Time / 0.5f);
		}
		if(f_Time<=0)
		{
			if(state == 0)
			{
				state = 1;
				f_Time = 0.5f;
			}else if(state == 1)
			{
				state = 2;
				f_Time= 1f;
			}else if(state == 2)
			{
				GameObject.Destroy(this.gameObject);
			}
		}


	}
}
