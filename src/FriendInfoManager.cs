/*
 * Friend-card panel. SetFriendInfo must run first, because it stores the friend record and
 * TalkingManager that every callback uses. Each callback sends one request through the SmartFox
 * network singleton or calls back into TalkingManager, and all of them except delete then destroy
 * the panel.
 */
using UnityEngine;

public class FriendInfoManager : MonoBehaviour {
	private MSG_RoomFriendInfo friendInfo;

	public UISprite headimage;
	public GameObject m_NameLabel;
	private TalkingManager talkingmanager;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetFriendInfo(MSG_RoomFriendInfo r,TalkingManager t){
		friendInfo = r;
		talkingmanager = t;
		m_NameLabel.GetComponent<UILabel> ().text = r.fName;
		// The sprite index is one-based, so an image value of 0 selects the icon name ending in 1.
		headimage.spriteName = ImageName.ImageName_HeadIcon+(r.image+1);
	}

	void CallBackPrivateChat(){
		talkingmanager.CallBackToPrivateChatUI (friendInfo);
		Destroy (gameObject);	
	}

	void CallBackJoinGame(){
		cls_SmartFoxNetwork.GetSmartFoxNetwork ().SendMessageGetPlayerRoomIDByAccount (friendInfo.fAccount);
		// The chat UI is reset before the panel is removed, once the room lookup request for the
		// friend's account has been sent.
		TalkingManager.GetTalkingManager ().ResetTalkingUI ();
		Destroy (gameObject);		
	}

	void CallBackDeleteFriend(){
		// Unlike the other callbacks, this one leaves the panel in place after sending the
		// request.
		cls_SmartFoxNetwork.GetSmartFoxNetwork ().SendMessageDeleteFriend (friendInfo.fId);
	}
	
	void CallBackAddToBlackFriend(){
		cls_SmartFoxNetwork.GetSmartFoxNetwork ().SendMessageAddBlackList(friendInfo.fAccount);
		Destroy (gameObject);		
	}

	void CallBackAddFriend(){
		
		// The new-player guide advances only when guide prompts are enabled and the current step
		// is exactly 65, and this happens before the add-friend request is sent.
		if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention) {
			if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 65){
				HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
			}
		}	
		cls_SmartFoxNetwork.GetSmartFoxNetwork ().SendMessageAddFriend (friendInfo.fAccount);
		Destroy (gameObject);		
	}
	
	void CallBackReturn(){
		Destroy (gameObject);		
	}
}
