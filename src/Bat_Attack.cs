/*
 * Moves a spawned bat in a straight line along vec_Direction, which the spawner sets, and turns it
 * every frame to face away from the camera's horizontal forward. The first player it touches gets
 * a sound and a push. The bat then turns back, fades out over half a second and is destroyed. If
 * it touches no one, it is destroyed after three seconds, and OnDestroy counts it as dodged only
 * when no hit happened.
 */
using UnityEngine;

public class Bat_Attack : MonoBehaviour
{
	public float f_Weight = 15.0f;
	public float f_Speed = 7.0f;
	private bool b_Tricked;
	[HideInInspector] public Transform target;
	[HideInInspector] public Vector3 vec_Direction;
	public AudioSource audio_Bat;//新加的声音组件
	public Transform m_Object;
	private Color color;

	private float f_FadeTime = 0.5f;
	private float f_Cur_FadeTime = 0.5f;
	// Use this for initialization
	void Start ()
	{
		color = m_Object.renderer.material.GetColor("_Color");
		// This three-second lifetime is the fallback; a hit normally removes the bat sooner
		// through the fade.
		DestroyObject(this.gameObject,3);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position += vec_Direction*Time.deltaTime*f_Speed;
        transform.forward = new Vector3(-Camera.main.transform.forward.x,0,-Camera.main.transform.forward.z);
		if(b_Tricked)
		{
			FadeDestoryObject();
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
        if (!b_Tricked && other.tag == "Player")
		{
			audio_Bat.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
			audio_Bat.Play();
			// The push goes through PlayerController3 when that component is present and through
			// SinglePlayerController otherwise.
			if(other.gameObject.GetComponent<PlayerController3>())
			{
				other.gameObject.GetComponent<PlayerController3>().AddForce(transform.forward * f_Speed,f_Weight);
			}
			else 
			{
				other.gameObject.GetComponent<SinglePlayerController>().AddForce(transform.forward*f_Speed,f_Weight);
			}
			b_Tricked = true;
			// Reversing the direction makes the bat fly back away from the player while it fades.
			vec_Direction = -vec_Direction;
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
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	void OnDestroy()
	{
		if(!b_Tricked)//新加的蝙蝠无撞击判断
		StarLevelManager.GetStarLevelManager().AddCount(
			enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数, 1);
	}
}
