/*
 * Scene-menu handlers that return to GameSelect or ask the network layer to join an eight-player
 * room for the selected level. The handlers play the UI click sound through GlobalController when
 * that object is present.
 */
using UnityEngine;

public class DeadModelManager : MonoBehaviour {

	private GameObject m_GlobalManager;                 //单机游戏的逻辑脚本

	void Awake(){
		// The global object is looked up by name only when the field is still unset.
		if (!m_GlobalManager) {
			m_GlobalManager = GameObject.Find("GlobalManager");
		}
	}

	public void PlayCommonSound(){
		if (m_GlobalManager) {
			m_GlobalManager.GetComponent<GlobalController>().PlayUICommonSound();
		}
	}
	
	
	void SenceBack(){
		Application.LoadLevel("GameSelect");
		PlayCommonSound ();
	}

	void PlayerRoom(){
		if (m_GlobalManager) {
			// The level name comes from GlobalController when it is found; otherwise it falls back
			// to "Level_2", and both paths request a room size of 8.
			RequestJoinRoom (m_GlobalManager.GetComponent<GlobalController>().GetLoadLevelName(), 8);		
		} else {
			RequestJoinRoom ("Level_2", 8);	
		}
		PlayCommonSound ();

	}

	void RequestJoinRoom(string s_LoadLevelName,int playerCount){
		cls_SmartFoxNetwork.GetSmartFoxNetwork ().SendMessageRequestJoinRoomByLevelName (s_LoadLevelName, playerCount);		
	}
}
