/*
 * Base behaviour for a pickup: when an object tagged Player enters its trigger, it calls a
 * single-mode or multiplayer hook that subclasses override.
 */
using UnityEngine;

public class cls_Prop : MonoBehaviour {
	/// <summary>
	/// Stays -1 until SetIndex is called; in single mode this is the value passed to
	/// PlayerGetProps.
	/// </summary>
	[HideInInspector]public int i_Index = -1;
	public int i_Group = 1;
	public string s_Annoucement = string.Empty;
	public void SetIndex (int i) {
		this.i_Index = i;
	}

	void ShowIDTest (string str) {
		UILabel l_Label = (Instantiate(Resources.Load("Prefabs/Temp/LabelName")) as GameObject).GetComponent<UILabel>();
		l_Label.gameObject.transform.parent = this.gameObject.transform;
		l_Label.gameObject.transform.localPosition = Vector3.up * 1.5f;
		// Shows str followed by the prop's world x and z, 1.5 units above it.
		l_Label.text = str + "(" + gameObject.transform.position.x + "," +  gameObject.transform.position.z + ")";
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Player") 
		{
			// Single mode reacts whatever the game status is; other modes react only while the
			// status is GamePlaying.
			if (GlobalController.GetThis ().m_GameMode == enum_GameMode.Single_通关模式) 
			{
				Single_Trigger (other);
				SingleModeManager.GetThis().GetGameLoginc().PlayerGetProps(i_Index);
			} 
			else if(LevelManager.GetThis().m_GameStatus == enum_GameStatus.GamePlaying)
			{
				Mutiplay_Trigger (other);
			}
		}
	}

	public virtual void Single_Trigger (Collider other) 
	{
	}

	public virtual void Mutiplay_Trigger (Collider other) 
	{
	}

	public void CreateAnPropDestoryEffect () {
		GameObject l_effectDestory = (GameObject)Instantiate (Resources.Load ("Prefabs/Effect/E_Gold_01_S"));
		l_effectDestory.transform.position = transform.position;
		Destroy (l_effectDestory, 1.0f);
	}
}
