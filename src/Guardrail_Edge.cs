/*
 * Uses the same three-state trigger, animate, fade and destroy sequence as the bin props, but the
 * first trigger entry reveals four replacement objects instead of one. After one second,
 * m_GameObject1 is deactivated. A player entering the trigger then plays "Take 001" once. Two
 * seconds later, four renderers fade over two seconds before the object is destroyed.
 */
using UnityEngine;

public class Guardrail_Edge : MonoBehaviour {
	
	int status; //0初始 1旋转触发 2体验触发
	float f_status1Time=1;
	bool b_Tricked=false;
	bool b_Destory=false;
	public GameObject m_GameObject1;
	public GameObject m_GameObject2;
	public GameObject m_GameObject3;
	public GameObject m_GameObject4;
	public GameObject m_GameObject5;
	public Transform m_Object;
	public Transform m_Object2;
	public Transform m_Object3;
	public Transform m_Object4;
	Color color;
	float f_DestroyTime=2;
	float f_FadeTime=2;
	float f_Cur_FadeTime=2;
	// Use this for initialization
	void Start () {
		// The RGB of m_Object is captured once and shared by all four faded renderers.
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
					// The strict comparison starts the fade on the frame after the two-second
					// delay ends.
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
		if (status == 0) {
			status=1;
			// The original mesh is only hidden here; it is deactivated one second later in Update.
			m_GameObject1.renderer.enabled=false;
			m_GameObject2.SetActive(true);
			m_GameObject3.SetActive(true);
			m_GameObject4.SetActive(true);
			m_GameObject5.SetActive(true);
		}
		else if (status == 2) {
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
			// Alpha equals the fraction of fade time left; with 1 s of 2 remaining, it is 0.5.
			m_Object.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
			m_Object2.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
			m_Object3.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
			m_Object4.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
		}else{
			Destroy(this.gameObject);
		}
	}
}
