/*
 * Projectile that moves along its own forward direction and destroys itself after three seconds.
 * If it hits the player, it pushes the player once through SinglePlayerController and fades out
 * over one second. If it is destroyed without having hit the player, it counts a successful dodge
 * for the star rating.
 */
using UnityEngine;

public class Mouse_Attack : MonoBehaviour {

	public Transform m_Object;
	[HideInInspector]
	public Transform target;
	
	bool b_Tricked;
	Color color;
	public float f_Weight=3;
	public float f_Speed=7;
	float f_FadeTime=1;
	float f_Cur_FadeTime=1;

	public AudioSource audioMouse;

	// Use this for initialization
	void Start () {
		// The sound volume is read from the current game settings before the clip starts.
		audioMouse.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
		audioMouse.Play ();
		color = m_Object.renderer.material.GetColor ("_Color");
		// This three-second lifetime applies even if the fade never starts.
		DestroyObject (gameObject, 3);
	}
	
	// Update is called once per frame
	void Update () {
		transform.transform.position += this.transform.forward * Time.deltaTime*f_Speed;

		if (b_Tricked) {
			FadeDestoryObject();
		}
	}

	void OnTriggerEnter(Collider other) {
		if (!b_Tricked) {
			if(other.tag == "Player"){
				// The push uses the projectile's heading scaled by f_Speed, with f_Weight passed
				// alongside, and the player object must have a SinglePlayerController.
				other.gameObject.GetComponent<SinglePlayerController>().AddForce(transform.forward*f_Speed,f_Weight);
				b_Tricked=true;
			}
		}
	
	}

	void FadeDestoryObject(){
		f_Cur_FadeTime -= Time.deltaTime;
		if(f_Cur_FadeTime>0){
			m_Object.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
		}else{
			Destroy(this.gameObject);
		}
	}

	void OnDestroy(){
		// OnDestroy runs for both the timed and the faded destruction, so only projectiles that
		// never hit the player add to the dodge count.
		if (!b_Tricked) {
			StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数,1);
		}
	}
}
