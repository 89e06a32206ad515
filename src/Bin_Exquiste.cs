/*
 * A trigger-driven prop that runs through three states held in status. The first trigger entry,
 * from any collider, hides m_GameObject1's renderer and shows m_GameObject2. One second later the
 * prop enters state 2 and deactivates m_GameObject1. In state 2 a player entering the trigger
 * plays the "Take 001" animation once. Two seconds after that, the four renderers fade out over
 * two seconds and the object destroys itself.
 */
using UnityEngine;

public class Bin_Exquiste : MonoBehaviour {

	int status; //0初始 1旋转触发 2体验触发
	float f_status1Time=1;
	bool b_Tricked=false;
	bool b_Destory=false;
	public GameObject m_GameObject1;
	public GameObject m_GameObject2;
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
		// Only m_Object's colour is read here, and its RGB is reused for all four objects during
		// the fade, so only the alpha changes.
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
					// The comparison is strict, so the fade starts on the first frame after the
					// two-second delay has fully run out.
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
		// There is no tag check in this branch, so any collider moves the prop out of its initial
		// state.
		if (status == 0) {
			status=1;
			m_GameObject1.renderer.enabled=false;
			m_GameObject2.SetActive(true);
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
			// Alpha is the remaining fraction of the fade; for example, 0.5 s left of 2 gives 0.5
			// / 2 = 0.25.
			m_Object.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
			m_Object2.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
			m_Object3.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
			m_Object4.renderer.material.SetColor("_Color",new Color(color.r,color.g,color.b,f_Cur_FadeTime/f_FadeTime));
		}else{
			Destroy(this.gameObject);
		}
	}
}
