/*
 * Fills one friend-list row from an MSG_RoomFriendInfo: name, head icon and an online label
 * localised by GlobalController.current_Language. It keeps the TalkingManager and friend info so
 * its callbacks can later open the user-info UI or send a delete request.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour
{
	private TalkingManager talkingManager;
	
	public GameObject m_LabeNickName;
	public GameObject m_Onliestate;
	
	public UISprite m_uiHead;
	
	public GameObject m_chatLabel;
	
	private MSG_RoomFriendInfo friendInfo;
	
	private string account;

	public void SetMyFriendInfo (TalkingManager tm, MSG_RoomFriendInfo info)
	{
		// The callbacks below rely on talkingManager and friendInfo, so SetMyFriendInfo must run
		// before any of them.
		talkingManager = tm;
		
		friendInfo = info;
		
		account = info.fAccount;

		m_LabeNickName.GetComponent<UILabel>().text = friendInfo.fName;
		m_uiHead.spriteName = ImageName.ImageName_HeadIcon+(info.image+1);

		// Rows without a state label stop here, so their head is never dimmed.
		if (m_Onliestate == null)
		{
			return;
		}
		string showState = string.Empty;
		enum_OnlineState tates = (enum_OnlineState)info.status;
		// Offline friends get a grey (0.3) head tint in either language. A language other than CN
		// or EN leaves the label empty.
		switch (GlobalController.current_Language)
		{
		case Language.CN:
			if (tates == enum_OnlineState.好友离线)
			{
				showState = "离线";
				m_uiHead.color = new Color(0.3f,0.3f,0.3f);
			}
			else
			{
				showState = "在线";
			}
			break;
		case Language.EN:
			if (tates == enum_OnlineState.好友离线)
			{
				showState = "Offline";
				m_uiHead.color = new Color(0.3f,0.3f,0.3f);
			}
			else
			{
				showState = "Online";
			}
			break;
		}
		m_Onliestate.GetComponent<UILabel>().text = showState;
	}

	/// <summary>
	/// These callbacks open the same user-info UI with a different MSG_Room_FriendInfotype, or ask
	/// the SmartFox network to delete the friend by fId.
	/// </summary>
	private void CallBackAddFriend()
	{
		talkingManager.ShowUserInfoUI(friendInfo,(int)MSG_Room_FriendInfotype.friend);
	}

	private void CallBackDeleteFriend()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageDeleteFriend(friendInfo.fId);
	}

	private void CallBackShowUserInfoUI()
	{
		talkingManager.ShowUserInfoUI(friendInfo,(int)MSG_Room_FriendInfotype.normal);
	}
	private void CallBackShowdeleteBlackListUI()
	{
		talkingManager.ShowUserInfoUI(friendInfo,(int)MSG_Room_FriendInfotype.blackList);
	}


	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
