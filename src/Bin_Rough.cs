/*
 * Follows the same three-state trigger, animate, fade and destroy sequence as the four-part prop,
 * but fades three renderers. In state 2, every trigger entry, including one by a non-player, also
 * subtracts one frame's deltaTime from the delay before the fade.
 */
using UnityEngine;

public class Bin_Rough : MonoBehaviour {
	
	int status; //0初始 1旋转触发 2体验触发
	float f_status1Time=1;
	bool b_Tricked=false;
	bool b_Destory=false;
	public GameObject m_GameObject1;
	public GameObject m_GameObject2;
	public Transform m_Object;
	public Transform m_Object2;
	public Transform m_Object3;
	Color color;
	float f_DestroyTime=2;
	float f_FadeTime=2;
	float f_Cur_FadeTime=2;
	// Use this for initialization
	void Start () {
		// The fade keeps m_Object's starting RGB for all three renderers and animates only the
		// alpha.
		color = m_Object.renderer.material.GetColor ("_Color");
	}
	
	// Update is called once per frame
	void Update () {
		if (status == 1) {
			f_status1Time -= Time.deltaTime;
			if(f_status1Time<=0){
				status=2;
				m_GameObject1.SetActive(false);
			}
		}
		
		else if (status == 2) {
			if(!b_Destory){
				if(b_Tricked){
					f_DestroyTime-=Time.deltaTime;
					if(f_DestroyTime<0){
						b_Destory=true;
					}
				}
			}else{
				FadeDestoryObject();
			}
		}
		
	}
	
	void OnTriggerEnter(Collider other) {
		// Any collider starts the sequence from state 0; only the state 2 branch checks for the
		// Player tag.
		if (status == 0) {
			status=1;
			m_GameObject1.renderer.enabled=false;
			m_GameObject2.SetActive(true);
		}else if (status == 2) {
			// This subtraction happens even before the player has triggered the animation, so
			// extra entries make the fade start slightly earlier.
			f_DestroyTime-=Time.deltaTime;
			if(other.tag == "Player"){
				if(!b_Tricked){
					animation.Play("Take 001");
					b_Tricked=true;
				}
			}
		}
	}
	
	void FadeDestoryObject(){
		f_Cur_FadeTime -= Time.deltaTime;
		if(f_Cur_FadeTime>0){
			// With 1.5 s left of 2, the alpha is 0.75; when the remaining time reaches zero or
			// less, the object is destroyed.
			m_Object.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
			m_Object2.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
			m_Object3.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
		}else{
			Destroy(this.gameObject);
		}
	}
}
