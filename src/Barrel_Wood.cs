/*
 * Runs a barrel in stages. At status 0 it waits for any collider. At status 1 it holds for one
 * second. At status 2 it waits for a player touch, counts down two seconds, fades three objects
 * and destroys itself. The first touch hides m_GameObject1's renderer and activates m_GameObject2,
 * and m_GameObject1 is deactivated when the hold ends. Only touches during status 2 can start the
 * animation, so the touch that opens the barrel never counts as the player trigger.
 */
using UnityEngine;

public class Barrel_Wood : MonoBehaviour 
{
	private bool b_Tricked;
	private bool b_Destory;

	private int status = 0;
	private float f_DestroyTime = 2.0f;

	public GameObject m_GameObject1;
	public GameObject m_GameObject2;

	public Transform m_Object;
    public Transform m_Object2;
    public Transform m_Object3;
	private Color color;


	private float f_status1Time = 1.0f;
	private float f_FadeTime = 2.0f;
	private float f_Cur_FadeTime = 2.0f;
	// Use this for initialization
	void Start ()
	{
		// Only m_Object's color is read, and the fade applies that RGB to all three objects.
		color = m_Object.renderer.material.GetColor("_Color");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(status == 1)
		{
			f_status1Time -= Time.deltaTime;
			if(f_status1Time <= 0)
			{
				status = 2;
				m_GameObject1.SetActive(false);
			}
		}
		else if(status == 2)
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

	}
	
	void OnTriggerEnter (Collider other)
	{
		// Any collider, not only the player, moves the barrel from status 0 to 1. Touches during
		// status 1 are ignored.
		if(status==0)
		{
			status = 1;
			m_GameObject1.renderer.enabled = false;
			m_GameObject2.SetActive(true);
		}
		else if(status == 2)
		{
			f_DestroyTime -= Time.deltaTime;
			if(other.tag == "Player" && !b_Tricked)
			{
                animation.Play("Take 001");
				b_Tricked = true;
			}
		}
	}
	
	private void FadeDestoryObject()
	{
		f_Cur_FadeTime -= Time.deltaTime;
		if(f_Cur_FadeTime > 0.0f)
		{
			m_Object.renderer.material.SetColor("_Color",
			                                             new Color(color.r,color.g,color.b
			          ,f_Cur_FadeTime/f_FadeTime));
            m_Object2.renderer.material.SetColor("_Color",
         new Color(color.r, color.g, color.b
, f_Cur_FadeTime / f_FadeTime));
            m_Object3.renderer.material.SetColor("_Color",
         new Color(color.r, color.g, color.b
, f_Cur_FadeTime / f_FadeTime));
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}
