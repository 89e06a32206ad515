/*
 * Makes an object that, once a player touches it, plays its "Take 001" animation, waits two
 * seconds, fades m_Object's material to transparent over another two seconds and then destroys
 * itself. OnTriggerEnter sets the flags, and Update drives the countdown and then the fade.
 */
using UnityEngine;

public class Barrel_Iron : MonoBehaviour 
{
	private bool b_Tricked;
	private bool b_Destory;
	private float f_DestroyTime = 2.0f;

	public Transform m_Object;
    private Color color;
	private float f_FadeTime = 2.0f;
	private float f_Cur_FadeTime = 2.0f;
	// Use this for initialization
	void Start ()
	{
		// The starting color is cached so that the fade keeps its RGB and changes only alpha.
		color = m_Object.renderer.material.GetColor("_Color");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!b_Destory)
		{
			if(b_Tricked)
			{
				f_DestroyTime -= Time.deltaTime;
				if(f_DestroyTime < 0) 
				{
					b_Destory = true;
				}
			}
		}
		else
		{
			FadeDestoryObject();
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		f_DestroyTime -= Time.deltaTime;
		if(other.tag == "Player" && !b_Tricked)
		{
            animation.Play("Take 001");
			b_Tricked = true;
		}
	}

	private void FadeDestoryObject()
	{
		f_Cur_FadeTime -= Time.deltaTime;
		// Alpha is the remaining fade time divided by the total. With 0.5 s left of 2.0 s, alpha
		// is 0.25, and the object is destroyed once the time runs out.
		if(f_Cur_FadeTime > 0.0f)
		{
			m_Object.renderer.material.SetColor("_Color",
			                                             new Color(color.r,color.g,color.b
			          ,f_Cur_FadeTime/f_FadeTime));
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}
