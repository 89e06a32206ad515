/*
 * Drives the hall's chat and friend panels: it switches between a mini chat bar, a full chat view
 * and a friend window with three tabbed pages, and it sends chat and friend requests through
 * cls_SmartFoxNetwork. Server replies come back through the public methods SetFriendList,
 * UpdateIntroduceFriendList and UpdateLastTalking, which rebuild the matching grids from Resources
 * prefabs. m_CurrentChatFlag is the shared state that decides whether the send button goes to
 * world chat, to the stored private-chat friend or to a speaker broadcast. One instance registers
 * itself in Awake, survives scene loads and is reached through the static GetTalkingManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalkingManager : MonoBehaviour
{
	/// <summary>
	/// Prop ID sent by SendGetSpeakerCount to ask the server how many speakers the player owns; the
	/// answer is kept in i_speakerCount.
	/// </summary>
	public const int i_speakerID = 10001;

	private string str_lastSpeaker;
	public GameObject m_lastSpeakerUpGO;
	public GameObject m_speakerGO2;
	public GameObject m_lastSpeakerDownGO;

	/// <summary>
	/// Chooses the branch in CallBackSendMessage; the show methods reset it, so whichever method
	/// runs last wins.
	/// </summary>
	private enum_ChatFlag m_CurrentChatFlag = enum_ChatFlag.世界公聊;

	private static string m_CurrentTalkingFriendAccount;

	public GameObject m_searchNameGO;

	public GameObject m_toChatAccountGO;
	public GameObject m_ToWorldChatButtonGO;
	public GameObject m_ShowOrHideToWorldChatButtonGO;
	public GameObject m_worldButtonGO;
	public GameObject m_lastTalkingGO;
	public GameObject m_InputGO;
	public GameObject m_InputGO2;
	public GameObject m_SimpleTalkingPanel;
	public GameObject m_TalkingListGridGO;
	public GameObject m_TalkingRoot;
	public GameObject m_FriendUIRoot;
	public GameObject m_TalkingScrollBarGO;
	public GameObject m_maskGO;

	public GameObject m_FriendListGridGO;
	private GameObject m_FriendListPanalGO;
	private GameObject m_IntroduceListPanalGO;
	private GameObject m_BlackListPanalGO;
	public GameObject m_BlackListGridGO;
	public GameObject m_introduceListGridGO;
	public GameObject m_SpeakerGO;
	public GameObject m_ShowSpeakerButtonGO;
	public GameObject[] m_friendCheckBoxGO;

	/// <summary>
	/// Index into both m_friendCheckBoxGO and m_pageGO (0 recommended, 1 friends, 2 black list);
	/// starting at 1 makes ShowFriendUI open the friend page first.
	/// </summary>
	private int i_CurrentFriendUICheckBoxID = 1;
	/// <summary>
	/// Target of private chat, set by CallBackToPrivateChatUI; a null value or an empty fAccount
	/// makes private sends do nothing.
	/// </summary>
	private MSG_RoomFriendInfo m_privateChatInfo = null;

	/// <summary>
	/// Keyed by fAccount and rebuilt by SetFriendList, so a duplicate account in one reply makes
	/// Hashtable.Add throw.
	/// </summary>
	private Hashtable ht_friendList = new Hashtable();

	private Hashtable ht_blackList = new Hashtable();

	private List<MSG_RoomFriendInfo> introduceList = new List<MSG_RoomFriendInfo>();

	private UILabel m_LastTalking;

	private UILabel m_MessageLabel;
	private UILabel m_MessageLabel2;

	/// <summary>
	/// Static and shared across instances; CallBackSendMessage decrements it locally before each
	/// speaker message is sent.
	/// </summary>
	public static int i_speakerCount = 0;

	/// <summary>
	/// Chat rows in arrival order, oldest first; UpdateLastTalking trims it from the front.
	/// </summary>
	private List<GameObject> chatList = new List<GameObject>();

	private GameObject friendInfoUI;

	/// <summary>
	/// Horizontal spacing of one grid column; RightButton uses it too, so the scroll maths and the
	/// layouts must share this value.
	/// </summary>
	private int i_elementDeltaX = 100;

	/// <summary>
	/// When false, UpdateLastTalking hides the mask and each newly added chat row.
	/// </summary>
	private bool isShowTalkingList = true;

	public GameObject[] m_pageGO;

	/// <summary>
	/// Set in Awake and returned by GetTalkingManager; it is null until Awake runs, and a later
	/// Awake replaces it.
	/// </summary>
	private static TalkingManager talkingManager;

	#region UIEvent

	//聊天界面点击搜索按钮
	private void CallBackSearchFriend()
	{
		string playerName = m_searchNameGO.GetComponent<UILabel>().text;
		if(string.IsNullOrEmpty(playerName))
		{
			cls_ObjectCClass.ShowMessageBox(0,"昵称不能为空",string.Empty,"确定",string.Empty,string.Empty,string.Empty);
			return;
		}
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSearchFriend(playerName);
	}

	private void CallBackHideSpeaker()
	{
		m_SpeakerGO.SetActive(false);
		m_ShowSpeakerButtonGO.SetActive(true);
	}

	/// <summary>
	/// Checkbox message handler: it finds the checked tab and redraws only when the index differs
	/// from the stored one, so clicking the already-open tab sends no request.
	/// </summary>
	void OnActivate()
	{
		for(int i = 0;i < m_friendCheckBoxGO.Length;i++)
		{
			if(m_friendCheckBoxGO[i].GetComponent<UICheckbox>().isChecked)
			{
				//得到当前checkboxID
				if(i != i_CurrentFriendUICheckBoxID)
				{
					i_CurrentFriendUICheckBoxID = i;

					ShowFriendPage(i);
				}
			}
		}
	}
	
	private void ShowFriendPage(int index)
	{
		//显示对应的页
		switch(index)
		{
		case 0: //推荐好友
			ShowIntroduceFriendPage();
			break;
		case 1://我的好友列表
			ShowMyFriendPage();
			break;
		case 2://黑名单
			ShowBlackPage();
			break; 
		}
	}

	/// <summary>
	/// Runs the new-player guide step if it is pending, then shows page 0 and asks the server for
	/// recommendations, which arrive later in UpdateIntroduceFriendList.
	/// </summary>
	private void ShowIntroduceFriendPage()
	{
		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
		{
			if(GlobalController.m_CurrentGameSettings.i_NewGuideStep == (int)enum_NewGuideStep.强制玩家点击第一个好友)
			{
				GameObject hallmanager = GameObject.Find("HallManager");	
				if(hallmanager)
				{
					hallmanager.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
				}
			}
		}
		// m_pageGO must hold at least three pages, because these methods index 0, 1 and 2
		// directly.
		for(int i = 0;i < m_pageGO.Length;i++)
		{
			m_pageGO[i].SetActive(false);
		}
		m_pageGO[0].SetActive(true);
		CallBackGetIntroduceFriendList();
	}

	private void ShowMyFriendPage()
	{
		for(int i = 0;i < m_pageGO.Length;i++)
		{
			m_pageGO[i].SetActive(false);
		}
		m_pageGO[1].SetActive(true);
		// The reply goes to SetFriendList, which rebuilds only the page that is active at that
		// moment.
		CallBackGetFriendList();
	}

	private void ShowBlackPage()
	{
		for(int i = 0;i < m_pageGO.Length;i++)
		{
			m_pageGO[i].SetActive(false);
		}
		m_pageGO[2].SetActive(true);
		// The black list comes in the same reply as the friends list (group 1), so this sends the
		// same request.
		CallBackGetFriendList();
	}

	private void CallBackShowSpeaker()
	{
		m_SpeakerGO.SetActive(true);
		m_ShowSpeakerButtonGO.SetActive(false);
	}

	void CallBackGetIntroduceFriendList()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageGetIntroduceFriendList();
	}

	private void CallBackGetFriendList()
	{
		if(cls_SmartFoxNetwork.GetSmartFoxNetwork() != null)
		{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestFriendList();
		}
	}

	void CallBackShowOrHideToworldChoiceButton()
	{
		m_ToWorldChatButtonGO.SetActive(!m_ToWorldChatButtonGO.activeSelf);
		m_worldButtonGO.SetActive(false);
	}

	private void CallBaclToWorldChat()
	{
		m_CurrentChatFlag = enum_ChatFlag.世界公聊;
		m_ToWorldChatButtonGO.SetActive(false);
		m_ShowOrHideToWorldChatButtonGO.SetActive(false);
		m_worldButtonGO.SetActive(true);
	}
	
	/// <summary>
	/// ShowWorldTalkingUI resets the flag to world chat, so the speaker flag has to be set after
	/// it. Example: 3 speakers in CN give the label "(3)用喇叭:"; a language other than CN or EN
	/// leaves the label empty.
	/// </summary>
	public void CallBackToSpeakerUI()
	{
		ShowWorldTalkingUI();
		m_worldButtonGO.SetActive(false);
		m_ShowOrHideToWorldChatButtonGO.SetActive(true);
		string equip_talking = "";
		switch(GlobalController.current_Language)
		{
		case Language.CN: equip_talking = "(" + i_speakerCount + ")" + "用喇叭" + ":"; break;
		case Language.EN: equip_talking = "(" + i_speakerCount + ")" + "Horn" + ":"; break;
 		
		}
		m_toChatAccountGO.GetComponent<UILabel>().text = equip_talking;
		m_CurrentChatFlag = enum_ChatFlag.喇叭消息;
	}
	
	public void SetSpeakerCountShow(int num)
	{
		string equip_talking = "";
		switch(GlobalController.current_Language)
		{
		case Language.CN: equip_talking = "(" + num + ")" + "用喇叭" + ":"; break;
		case Language.EN: equip_talking = "(" + num + ")" + "Horn" + ":"; break;
		}
		m_toChatAccountGO.GetComponent<UILabel>().text = equip_talking;
	}

	/// <summary>
	/// The flag is set after ShowWorldTalkingUI for the same reason as in CallBackToSpeakerUI; the
	/// label shows the friend's fName followed by a colon.
	/// </summary>
	public void CallBackToPrivateChatUI(MSG_RoomFriendInfo account)
	{
		m_privateChatInfo = account;
		UICamera.ReturnBackUICameraEX();
		ShowWorldTalkingUI();
		
		m_worldButtonGO.SetActive(false);
		m_ShowOrHideToWorldChatButtonGO.SetActive(true);
		m_toChatAccountGO.GetComponent<UILabel>().text = account.fName + ":";
		
		//切换聊天渠道
		m_CurrentChatFlag = enum_ChatFlag.私聊;
	}

	/// <summary>
	/// Keeps at most one info popup alive; id picks the prefab variant, so id 1 loads
	/// "Prefabs/Talking/friendInfoUI1". Destroy is deferred to the end of the frame, so the old
	/// popup briefly coexists with the new one.
	/// </summary>
	public void ShowUserInfoUI(MSG_RoomFriendInfo info,int id)
	{
		if(friendInfoUI != null)
		{
			Destroy(friendInfoUI);
		}

		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
		{
			if(GlobalController.m_CurrentGameSettings.i_NewGuideStep == (int)enum_NewGuideStep.强制玩家添加好友)
			{
				GameObject hallmanager = GameObject.Find("HallManager");	
				if(hallmanager)
				{
					hallmanager.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
				}
			}
		}

		// Parented under this object with unit scale and zero offset so the popup sits centred in
		// the chat UI.
		friendInfoUI = Instantiate(Resources.Load("Prefabs/Talking/friendInfoUI"+id.ToString())) as GameObject;
		friendInfoUI.transform.parent = this.transform;
		friendInfoUI.transform.localScale = Vector3.one;
		friendInfoUI.transform.localPosition = Vector3.zero;
		friendInfoUI.GetComponent<FriendInfoManager>().SetFriendInfo(info,this);
	}

	public void ShowUserInfoUI2(MSG_RoomFriendInfo info)
	{
		if(friendInfoUI != null)
		{
			Destroy(friendInfoUI);
		}
		friendInfoUI = Instantiate(Resources.Load("Prefabs/Talking/friendInfoUI2")) as GameObject;
		friendInfoUI.transform.parent = this.transform;
		friendInfoUI.transform.localScale = Vector3.one;
		friendInfoUI.transform.localPosition = Vector3.zero;
		friendInfoUI.GetComponent<FriendInfoManager>().SetFriendInfo(info,this);
	}

	//点击发送按钮
	public void CallBackSendMessage()
	{
		// An empty input sends nothing; after any other attempt the input is cleared, even one
		// refused for lack of speakers or a private target.
		if(string.IsNullOrEmpty(m_MessageLabel.text))
		{

			return;
		}
		switch(m_CurrentChatFlag)
		{
		case enum_ChatFlag.世界公聊:
		{
			// Messages travel Base64-encoded; UpdateLastTalking decodes them with
			// cls_Base64.DecodeBase64.
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageWorldChat(cls_Base64.EncodeBase64(m_MessageLabel.text));
			break;
		}
		case enum_ChatFlag.私聊: //发送私聊信息
		{
			if(m_privateChatInfo != null && !string.IsNullOrEmpty(m_privateChatInfo.fAccount))
			{
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessagePrivateChat(m_privateChatInfo.fAccount,cls_Base64.EncodeBase64(m_MessageLabel.text));
			}
			break;
		}
		case enum_ChatFlag.喇叭消息://发送喇叭消息
		{
			// The count is decremented and the label refreshed before the send, so the display
			// drops at once, without waiting for a server reply.
			if(i_speakerCount <=0)
			{
				cls_ObjectCClass.ShowMessageBox(0,"喇叭个数不够",string.Empty,"确定",string.Empty,string.Empty,string.Empty);
			}
			else
			{
				SetSpeakerCountShow(--i_speakerCount);
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSpeakerChat(cls_Base64.EncodeBase64(m_MessageLabel.text));
			}
			break;
		}
		}
		m_MessageLabel.text = string.Empty;
	}

	/// <summary>
	/// The mini input always posts to world chat whatever m_CurrentChatFlag holds, and text made
	/// only of whitespace is rejected.
	/// </summary>
	void OnSubmit()
	{
		//点击按钮同时发送
		if(string.IsNullOrEmpty(m_MessageLabel2.text) || string.IsNullOrEmpty(m_MessageLabel2.text.Trim()))
		{
			return;
		}

		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageWorldChat(cls_Base64.EncodeBase64(m_MessageLabel2.text));

		// Clearing runs 0.1 s later via Invoke; RemoveText sets a single space, which the Trim
		// check above rejects if it is submitted again.
		Invoke("RemoveText",0.1f);
	}

	void RemoveText()
	{
		print("RemoveText");
		m_MessageLabel2.text = " ";
	}

	/// <summary>
	/// Back to the collapsed bar: the hall main page returns (depth 1) and the UI camera is
	/// restored.
	/// </summary>
	private void ShowMiniTalkingUI()
	{
		SetHallUIDepth(1);
		UICamera.ReturnBackUICameraEX();
		m_CurrentChatFlag = enum_ChatFlag.世界公聊;
		m_TalkingRoot.SetActive(false);
		m_SimpleTalkingPanel.SetActive(true);
		m_FriendUIRoot.SetActive(false);
		CallBackHideSpeaker();
	}

	/// <summary>
	/// Depth 1 shows the hall main page and any other depth hides it. The method stops early if
	/// UI_Hall or HallManager is absent, and UI_Hall's first child must carry a Camera.
	/// </summary>
	private void SetHallUIDepth(int depth)
	{
		GameObject hallUI = GameObject.Find("UI_Hall");
		if(!hallUI)
		{
			return;
		}

		hallUI.transform.GetChild(0).GetComponent<Camera>().depth = depth;

		GameObject hallManager = GameObject.Find("HallManager");
		if(!hallManager)
		{
			return;
		}

		if(depth == 1)
			hallManager.GetComponent<HallManager>().m_MainPage.SetActive(true);
		else
			hallManager.GetComponent<HallManager>().m_MainPage.SetActive(false);

	}

	//显示世界聊天的UI
	public void ShowWorldTalkingUI()
	{
		//新手引导显示对应步骤
		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
		{
			if(GlobalController.m_CurrentGameSettings.i_NewGuideStep == (int)enum_NewGuideStep.强制玩家点击好友)
			{
				GameObject hallmanager = GameObject.Find("HallManager");	
				if(hallmanager)
				{
					hallmanager.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
				}
			}
		}

		// Before the full chat opens, each hall screen still up (room UI, options, game begin,
		// shop, missions, leaderboard, rename) is closed through its own return method.
		GameObject hallManagerGO = GameObject.Find("HallManager");
		if(hallManagerGO != null)
		{
			if(hallManagerGO.GetComponent<HallManager>().m_GameRoomUI.activeSelf)
			{
				if(GameObject.Find("UI_CreateRoomConfirm"))
				{
					DestroyImmediate(GameObject.Find("UI_CreateRoomConfirm"));
				}
				hallManagerGO.GetComponent<HallManager>().GameRoomUIShow();
			}
			if(hallManagerGO.GetComponent<HallManager>().m_GameOption.activeSelf)
			{
				hallManagerGO.GetComponent<HallManager>().GameOptionBack();
			}

			if(GameObject.Find("UI_Hall_GameBegin")){ //大厅开始游戏界面
				GameObject.Find("UI_Hall_GameBegin").GetComponent<HallGameBeginManger>().BackToHall();
			}
		}

		if(GameObject.Find("UIShop(2D)") != null){//商城界面
			GameObject.Find("UIShop(2D)").GetComponent<ShopUI>().OnCallBackReturn();
		}

		if(GameObject.Find("UI_Hall_Mission") != null){  //大厅任务界面
			GameObject.Find("UI_Hall_Mission").GetComponent<HallMissionManager>().ButtonReturn();
		}

		if(UI_LeaderBoard.Get_UI_Leaderboard()){ //排行榜界面
			UI_LeaderBoard.Get_UI_Leaderboard().CallBackButtonReturn();
		}
		
		if(UI_HallChangeInfo.Get_UI_ChangeInfo()){ //改名界面
			UI_HallChangeInfo.Get_UI_ChangeInfo().CallBackButtonReturn();
		}

		// Enables the chat camera and shows the full talking root; CallBaclToWorldChat then hides
		// the channel chooser and shows the world button.
		SetHallUIDepth(1);
		UICamera.SetEnableCameraByTag("Camera_Chat");
		m_CurrentChatFlag = enum_ChatFlag.世界公聊;
		m_TalkingRoot.SetActive(true);
		m_SimpleTalkingPanel.SetActive(false);
		m_FriendUIRoot.SetActive(false);
		CallBackHideSpeaker();
		CallBaclToWorldChat();
	}

	//显示好友UI界面
	public void ShowFriendUI()
	{
		//新手引导显示对应步骤
		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
		{
			if(GlobalController.m_CurrentGameSettings.i_NewGuideStep == (int)enum_NewGuideStep.强制玩家点击添加好友面板)
			{
				if(HallManager.shareInstance)
				{
					HallManager.shareInstance.gameObject.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
				}
			}
		}

		// Depth 11 hides the hall main page; the tab last chosen is reopened and its list
		// requested again.
		SetHallUIDepth(11);
		m_CurrentChatFlag = enum_ChatFlag.私聊;
		m_TalkingRoot.SetActive(false);
		m_SimpleTalkingPanel.SetActive(true);
		m_FriendUIRoot.SetActive(true);
		ShowFriendPage(i_CurrentFriendUICheckBoxID);
		CallBackHideSpeaker();
	}

	/// <summary>
	/// Splits one server reply into friends (group 0) and black list (group 1); other group values
	/// are dropped.
	/// </summary>
	public void SetFriendList(MSG_RoomFriendInfoList friendList)
	{

		print("SetFriendList");
		ht_friendList.Clear();
		ht_blackList.Clear();

		for (int i = 0; i < friendList.list.Count; i++) 
		{

			if(friendList.list[i].group == 0)
			{
				ht_friendList.Add(friendList.list[i].fAccount,friendList.list[i]);		
			}else if(friendList.list[i].group == 1)
			{
				ht_blackList.Add(friendList.list[i].fAccount,friendList.list[i]);
			}
		}

		// Only the visible page is rebuilt; the other gets rebuilt when its tab is opened, because
		// that sends a new request.
		if(m_pageGO[1].activeSelf)
		{
			//我的好友界面被打开
			IntialFriendPageList();
		}
		else
		{
			if(m_pageGO[2].activeSelf)
			{
				IntialBlackPageList();
			}
		}

	}

	/// <summary>
	/// Replaces the whole grid with a fresh container. Items fill two rows per column: x = -200 +
	/// (count/2)*100 and y = 30 or -110, so the fourth friend (count 3) lands at (-100, -110).
	/// Hashtable order decides who goes where.
	/// </summary>
	private void IntialFriendPageList()
	{
		if(m_FriendListPanalGO)
		{
			Destroy(m_FriendListPanalGO);
		}
		m_FriendListPanalGO = (GameObject)Instantiate(Resources.Load("Prefabs/Talking/FriendListGrid"));
		m_FriendListPanalGO.transform.parent = m_FriendListGridGO.transform;
		m_FriendListPanalGO.transform.localScale = Vector3.one;
		m_FriendListPanalGO.transform.localPosition = Vector3.zero;
		//初始化好友列表界面
		int count = 0;
		//输出我的好友列表
		foreach(DictionaryEntry de in ht_friendList)
		{
			MSG_RoomFriendInfo friendInfo = (MSG_RoomFriendInfo)de.Value;
			GameObject myfriendItem = (GameObject)Instantiate(Resources.Load("Prefabs/Talking/MyfriendItem"));
			myfriendItem.transform.parent = m_FriendListPanalGO.transform;
			myfriendItem.transform.localPosition = new Vector3(-200+count/2*i_elementDeltaX,-count%2 * 140+30,-75);
			myfriendItem.transform.localScale = Vector3.one;
			myfriendItem.GetComponent<FriendItem>().SetMyFriendInfo(this,friendInfo);
			count++;
		}

		//输出空白好友
		int numEmptySlot = 10;
		if(ht_friendList != null && ht_friendList.Count < 10)
		{
			numEmptySlot-=ht_friendList.Count;
		}

		for(int j = 0;j < numEmptySlot;++j)
		{
			int emptyIndex = count+j;
			GameObject myAddfriendItemEmpty = (GameObject)Instantiate(Resources.Load("Prefabs/Talking/AddfriendItemEmpty"));
			myAddfriendItemEmpty.transform.parent = m_FriendListPanalGO.transform;
			myAddfriendItemEmpty.transform.localPosition = new Vector3(-200+emptyIndex/2*i_elementDeltaX,-emptyIndex%2 * 140+30,-75);
			myAddfriendItemEmpty.transform.localScale = Vector3.one;

			myAddfriendItemEmpty.GetComponent<UIButtonMessage>().target = this.gameObject;
			myAddfriendItemEmpty.GetComponent<UIButtonMessage>().functionName = "ShowIntroduceFriendPage";
		}
	}

	/// <summary>
	/// Uses the same two-row layout as the friend page, but each row's click goes to
	/// CallBackShowdeleteBlackListUI.
	/// </summary>
	private void IntialBlackPageList()
	{
		if(m_BlackListPanalGO)
		{
			Destroy(m_BlackListPanalGO);
		}
		m_BlackListPanalGO = (GameObject)Instantiate(Resources.Load("Prefabs/Talking/FriendListGrid"));
		m_BlackListPanalGO.transform.parent = m_BlackListGridGO.transform;
		m_BlackListPanalGO.transform.localScale = Vector3.one;
		m_BlackListPanalGO.transform.localPosition = Vector3.zero;
		int count = 0;
		foreach(DictionaryEntry de in ht_blackList)
		{
			MSG_RoomFriendInfo friendInfo = (MSG_RoomFriendInfo)de.Value;
			GameObject myfriendItem = (GameObject)Instantiate(Resources.Load("Prefabs/Talking/MyfriendItem"));
			myfriendItem.transform.parent = m_BlackListPanalGO.transform;
			myfriendItem.transform.localPosition = new Vector3(-200+count/2*i_elementDeltaX, -count%2 * 140+30,-75);
			myfriendItem.transform.localScale = Vector3.one;
			myfriendItem.GetComponent<FriendItem>().SetMyFriendInfo(this,friendInfo);
			myfriendItem.GetComponent<UIButtonMessage>().functionName = "CallBackShowdeleteBlackListUI";
			count++;

		}
	}

	/// <summary>
	/// Copies the reply into introduceList and lays it out in one row at x = -205 + count*100. The
	/// entry whose fId matches the player's own animalId is skipped, and count grows only for drawn
	/// items, so no gap is left.
	/// </summary>
	public void UpdateIntroduceFriendList(List<MSG_RoomFriendInfo> list)
	{
		if(m_IntroduceListPanalGO)
		{
			Destroy(m_IntroduceListPanalGO);
		}
		m_IntroduceListPanalGO = (GameObject)Instantiate(Resources.Load("Prefabs/Talking/FriendListGrid"));
		m_IntroduceListPanalGO.transform.parent = m_introduceListGridGO.transform;
		m_IntroduceListPanalGO.transform.localScale = Vector3.one;	
		m_IntroduceListPanalGO.transform.localPosition = Vector3.zero;
		if(introduceList != null)
		{
			introduceList.Clear();
		}
		introduceList.AddRange(list);
		print(introduceList.Count);
		int count = 0;
		for(int i = 0;i < introduceList.Count;i++)
		{
			if(introduceList[i].fId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
			{
				continue;
			}

			GameObject addfriendItem = (GameObject)Instantiate(Resources.Load("Prefabs/Talking/AddfriendItem"));
			addfriendItem.transform.parent = m_IntroduceListPanalGO.transform;
			addfriendItem.transform.localPosition = new Vector3(-205+count*i_elementDeltaX,0,-75);
			addfriendItem.transform.localScale = Vector3.one;	
			addfriendItem.GetComponent<FriendItem>().SetMyFriendInfo(this,introduceList[i]);
			count++;
		}
	}
	
	/// <summary>
	/// Writes the decoded message into the last-talking label with NGUI colour tags, then appends a
	/// row to the chat list. A game-tip message goes to the in-game announcement instead and
	/// returns before any row is added. m_speakerGO2 is hidden first and shown again only for
	/// speaker messages.
	/// </summary>
	public void UpdateLastTalking(MSG_Chat woldChat)
	{
		m_speakerGO2.SetActive(false);
		string message = cls_Base64.DecodeBase64(woldChat.msg);
		switch((enum_ChatFlag)woldChat.flag)
		{
		case enum_ChatFlag.房间公聊: m_LastTalking.text =  "[ff0000]［" + woldChat.srcName + "］:" + message + "[-]"; break;
		case enum_ChatFlag.世界公聊: m_LastTalking.text =  "[ffff00]［" + woldChat.srcName + "］:" + message + "[-]"; break;
		case enum_ChatFlag.私聊: m_LastTalking.text =  "[ff0000]" + woldChat.srcName + "对" + woldChat.destName + "说:"+ message + "[-]"; break;
		case enum_ChatFlag.游戏提示消息:{
			if(GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI")){
				GameObject.Find ("UI_NetworkPlaying/NetWorkPlayingUI").GetComponent<NetWorkPlayingUI>().Showm_Announcement2(message);
			}
			return ;			
		}
		case enum_ChatFlag.系统消息:{
			m_LastTalking.text =  "[ff0000]系统消息" + ":"+ message + "[-]";
			
			break;
		}
        case enum_ChatFlag.喇叭消息:
        {
            m_LastTalking.text = "[0ff000]［" + woldChat.srcName + "］:" + message + "[-]";
            print(message);
            m_lastSpeakerUpGO.GetComponent<UILabel>().text = "［" + woldChat.srcName + "］:" + message;
            m_lastSpeakerDownGO.GetComponent<UILabel>().text = "［" + woldChat.srcName + "］:" + message;
            m_speakerGO2.SetActive(true);
        } break;
		}

		// Once more than 20 rows exist, the oldest is destroyed and the rest move up 60. The list
		// therefore peaks at 21 rows, and the newest row sits at y = 220 - Count*60, e.g. the 6th
		// at -140.
		if(chatList != null && chatList.Count > 20)
		{
			Destroy(chatList[0]);
			chatList.RemoveAt(0);
			for(int i = 0;i < chatList.Count;i++)
			{
				chatList[i].transform.localPosition +=new Vector3(0,60,0);
			}

		}
		GameObject talkingItem = (GameObject)Instantiate(Resources.Load("Prefabs/Talking/talkingItem"));
		talkingItem.transform.parent = m_TalkingListGridGO.transform;
		talkingItem.GetComponent<ChatItem>().SetLabel(woldChat);
		chatList.Add(talkingItem);
		talkingItem.transform.localPosition = new Vector3(0,220 - chatList.Count*60,-167);
		talkingItem.transform.localScale = Vector3.one;

		if(!isShowTalkingList)
		{
			m_maskGO.SetActive(false);
			talkingItem.SetActive(false);
		}

		// With more than 6 rows, scrolling to the end is deferred 0.02 s via Invoke;
		// SetTalkingScollPosition then refreshes the scrollbars and sets scrollValue to 1.
		if(chatList.Count > 6)
		{
			Invoke("SetTalkingScollPosition",0.02f);
		}
	}

	void SetTalkingScollPosition()
	{
		m_TalkingListGridGO.GetComponent<UIDraggablePanel>().UpdateScrollbars(true);
		if(m_TalkingScrollBarGO)
		{
			m_TalkingScrollBarGO.GetComponent<UIScrollBar>().scrollValue = 1;
		}
	}

	public static TalkingManager GetTalkingManager()
	{
		return talkingManager;
	}
	
	public void ResetTalkingUI()
	{
		ShowMiniTalkingUI();
		CallBackHideSpeaker();
	}
	
	/// <summary>
	/// The labels are cached before ResetTalkingUI because later sends read them. DontDestroyOnLoad
	/// keeps the object across scenes, and the speaker count is requested at startup.
	/// </summary>
	private void Awake()
	{
		talkingManager = this;
		DontDestroyOnLoad(this.gameObject);
		m_MessageLabel =  m_InputGO.GetComponent<UILabel>();
		m_MessageLabel2 = m_InputGO2.GetComponent<UILabel>();
		m_LastTalking = m_lastTalkingGO.GetComponent<UILabel>();
		ResetTalkingUI();
		SendGetSpeakerCount();
	}
	
	/// <summary>
	/// Calls cls_SmartFoxNetwork.GetSmartFoxNetwork() without the null check that
	/// CallBackGetFriendList has.
	/// </summary>
	public static void SendGetSpeakerCount()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMssageCountOfPropByID(i_speakerID);
	}

	#region 点击好友搜索界面左右按钮

	private void CallBackFriendListLeftButton()
	{
		LeftButton(m_FriendListPanalGO);
	}
	
	private void CallBackFriendListRightButton()
	{
		RightButton(m_FriendListPanalGO,ht_friendList,10,5);
	}

	private void CallBackIntroduceListLeftButton()
	{
		LeftButton(m_IntroduceListPanalGO);
	}
	
	private void CallBackIntroduceListRightButton()
	{
		RightButton(m_IntroduceListPanalGO,introduceList,5,5);
	}
	
	private void CallBackBlackeListLeftButton()
	{
		LeftButton(m_BlackListPanalGO);
	}
	
	private void CallBackBlackListRightButton()
	{
		RightButton(m_BlackListPanalGO,ht_blackList,10,5);
	}

	/// <summary>
	/// Returns to the first page by putting both the panel x and the clip-range x back to 0.
	/// </summary>
	private void LeftButton(GameObject panalGO)
	{
		if(panalGO)
		{
			panalGO.transform.localPosition = new Vector3(0,panalGO.transform.localPosition.y,panalGO.transform.localPosition.z);
			panalGO.transform.GetComponent<UIPanel>().clipRange = new Vector4(0,panalGO.transform.GetComponent<UIPanel>().clipRange.y,panalGO.transform.GetComponent<UIPanel>().clipRange.z,panalGO.transform.GetComponent<UIPanel>().clipRange.w);
		}
	}
	
	/// <summary>
	/// Jumps to the last page. The panel moves left by deltaposition and the clip range moves right
	/// by the same amount, so the visible window stays put while the content shifts.
	/// </summary>
	private void RightButton(GameObject panalGO,ICollection ht,int pageCountElement,int lineCountElement)
	{
		if(panalGO)
		{
			int outof = ht.Count - pageCountElement;
			float deltaposition = 0;
			if(outof > 0)
			{
				// Columns = ceil(Count / (page/line)). For friends (10,5), 13 entries give
				// (13+1)/2 = 7 columns, so delta = 700 - 500 = 200. For recommendations (5,5), 8
				// entries give 800 - 500 = 300.
				deltaposition = (ht.Count + (pageCountElement / lineCountElement - 1))/(pageCountElement/lineCountElement) * i_elementDeltaX;
				deltaposition -= lineCountElement*i_elementDeltaX;
			}else
			{
				deltaposition = 0;
			}
			panalGO.transform.localPosition = new Vector3(-deltaposition,panalGO.transform.localPosition.y,panalGO.transform.localPosition.z);
			panalGO.transform.GetComponent<UIPanel>().clipRange = new Vector4(deltaposition,panalGO.transform.GetComponent<UIPanel>().clipRange.y,panalGO.transform.GetComponent<UIPanel>().clipRange.z,panalGO.transform.GetComponent<UIPanel>().clipRange.w);
		}
	}

	#endregion
	

	
	void Update()
	{
	}
	#endregion
}
