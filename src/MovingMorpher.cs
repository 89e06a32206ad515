/*
 * Plays the MegaMorph animation on this object at a point set by the parent player's speed, so the
 * pose follows how fast the body moves.
 */
using UnityEngine;

public class MovingMorpher : MonoBehaviour {

	public GameObject m_Morpher;
	public MegaMorph m_MegaMorphComponent;
	private GameObject m_Parent; 
	private float f_MaxSpeed;
	private float f_MaxTime;
	private float f_CurTime;
	// Use this for initialization
	void Start () {
		m_MegaMorphComponent=gameObject.GetComponent<MegaMorph>();
		f_MaxTime=m_MegaMorphComponent.looptime;
		m_Parent =gameObject.transform.parent.gameObject;
		if(m_Parent.GetComponent<PlayerController3>())
		{
			f_MaxSpeed =m_Parent.GetComponent<PlayerController3>().f_MaxSpeed*1.4f;
		}else
		{
			f_MaxSpeed =m_Parent.GetComponent<SinglePlayerController>().f_MaxSpeed*1.4f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Example: speed 3.5 with controller max 5 (scaled by 1.4 to 7) and looptime 2 gives time
		// 1.0; speeds above 7 go past looptime.
		f_CurTime = m_Parent.rigidbody.velocity.magnitude/f_MaxSpeed*f_MaxTime;
		m_MegaMorphComponent.SetAnim(f_CurTime);
	}
}
