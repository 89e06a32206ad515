/*
 * Drives the multiplayer room screen: seats, ready buttons and the start countdown. Awake hides
 * the countdown and asks the server for room info. SetPlayerInfoList then sets the mode, adds
 * players and locks seats the table lacks, while AddPlayerInfo, ChangeStation and
 * RemovePlayerFromDesk keep the room current. Players are keyed by account in two collections,
 * role data in m_AnimalDeskRoleAL and display objects in m_PlayerInfoDic, and a seat counts as
 * occupied when its m_PlayerPositionGO entry has a child. SetEnterGameCountTime starts a countdown
 * that Update ticks each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerRoomManager : MonoBehaviour 
{
	public	Transform		m_GetReadyButton;					//准备开始游戏按钮
	public	Transform		m_CancelReadyButton;				//取消准备开始游戏按钮
	
	public	UIButtonMessage	m_buttonCancelReady;				//取消倒计时按钮
	private	GameObject		m_GlobalManager;					//通用脚本对象
	/// <summary>
	/// Static, so the mode, its name and the room name stay readable after the scene changes to
	/// MultiPlay.
	/// </summary>
	public static enum_GameName	gameMode;						//房间内游戏模式
	public	static	string	str_GameMode;						//游戏类型字符串显示
	public	static	string	str_DeskName;						//房间名称字符串
	public	GameObject		m_GameMode;							//游戏模式标签
	public	GameObject		m_deskName;							//房间名称标签
	public	UISprite[]		sprite_pision;						//各个位置显示头像的Sprite的数组（队长玩法）
	public	GameObject[]	m_PlayerPositionGO;					//显示玩家对象的位置
	public	GameObject[]	m_lockGO;							//可见的选位锁对象
	public	GameObject[]	m_positionButton;					//点击选择位置的按钮对象
	public	GameObject[] 	m_CountTimeGO;							//准备倒计时的对象: 已经被我设置成关闭
	
	/// <summary>
	/// Seat index of the local player, used to highlight its seat in non-team modes.
	/// </summary>
	private	int				i_myStationID;						//玩家自己的位置ID
	private	bool			isTeam;								//本房间是不是队长模式
	/// <summary>
	/// Starts at 0, so the first Update still runs one tick of the countdown display; the value
	/// then drops below zero and ticking stops until a countdown is set.
	/// </summary>
	private	float			f_EnterGameCountTime;				//进入游戏倒计时
	private	bool			isReady = false;					//自己是不是已经点击倒计时（队长玩法中本来应该是start标志）
	
	/// <summary>
	/// Z positions used to swap which ready button is in front: -300 brings a button forward, 100
	/// pushes it back.
	/// </summary>
	private	Vector3 vec_Forward = new Vector3(0.0f,0.0f,-300);
	private	Vector3 vec_Back 	= new Vector3(0.0f,0.0f,100);
	
	private	Hashtable							m_AnimalDeskRoleAL	= new Hashtable();			//保存房间内玩家信息的哈希表
	private	Dictionary<string, GameObject>		m_PlayerInfoDic		= new Dictionary<string, GameObject>();	//保存玩家名称对象的关联信息
	#region Init
	
	void	Awake()
	{
		if(!m_GlobalManager)
		{
			
			// If no GlobalManager object is found, PlayCommonSound skips its sound.
			m_GlobalManager = GameObject.Find("GlobalManager");

		}

		for(int i = 0; i < m_CountTimeGO.Length; i++)
		{
			m_CountTimeGO[i].SetActive(false);
		}
		
		if(cls_SmartFoxNetwork.GetSmartFoxNetwork())
		{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestGetRoomInfo();
		}
		
		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention
			&& GlobalController.m_CurrentGameSettings.i_NewGuideStep == 53)
		{
			//	当账户为新手，并处于新手指引最后一步，提示进行房间匹配
			GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
		}
	}
	#endregion
	
	// Update is called once per frame
	void Update ()
	{
		EnterGameCountdownTime();
	}
	//设置准备倒计时
	public	void	SetEnterGameCountTime(float fCountTime)
	{
		// Cancel is disabled as soon as a countdown starts, and CallBackButtonCancelReady also
		// ignores presses while time remains.
		m_buttonCancelReady.enabled = false;	//当倒计时开始时不能点
		GlobalController.GetThis().PlayUICommonSoundCountDown();		// 播放倒计时音乐
		f_EnterGameCountTime = fCountTime;

		for(int i = 0 ; i < m_CountTimeGO.Length; i++)
		{
			m_CountTimeGO[i].SetActive(true);			//	打开倒计时显示组件
		}
	}
	//通用音效播放
	public	void	PlayCommonSound()
	{
		if(m_GlobalManager)
		{
			m_GlobalManager.GetComponent<GlobalController>().PlayUICommonSoundSure();
		}
	}
	//返回按钮事件
	private	void SenceBack()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestLeaveRoom();	//向服务器发送离开房间请求
		PlayCommonSound();							//	通用音效播放
	}
	
	public void GameBegin()
	{
		Application.LoadLevel("MultiPlay");
	}
	
	//进入游戏准备开始时执行
	private	void	WaittingBegin()
	{
		//交换两个按钮的位置
		m_GetReadyButton.position = vec_Back;
		// These set world positions, while ShowReady and ShowCancelReady set local positions; the
		// MultiPlay scene loads 5 s later.
		m_CancelReadyButton.position = vec_Forward;
		Invoke("GameBegin",5.0f);
		PlayCommonSound();		//	播放音效
	}
	//倒计时倒数时执行
	private	void	EnterGameCountdownTime()
	{
		if(f_EnterGameCountTime >= 0)
		{
			f_EnterGameCountTime -= Time.deltaTime;
			
			//显示倒计时
			m_CountTimeGO[0].GetComponent<UILabel>().text = ((int) f_EnterGameCountTime).ToString();
			
			//放大效果 
			float fExcess = f_EnterGameCountTime - (int) f_EnterGameCountTime;	//倒计时小数位
			// fExcess is the fraction of the current second, so the digit grows within each
			// second: at 2.9 the scale is 4*(1+5)=24, at 2.1 it is 4*(9+5)=56.
			m_CountTimeGO[0].transform.localScale = Vector3.one * 4 *((1-fExcess)*10 + 5);
		}
	}
	//准备倒计时开始按钮
	void CallBackButtonReady()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageReady();
	}
	//取消倒计时按钮
	void CallBackButtonCancelReady()
	{
		// Cancelling is refused while the countdown is still above zero.
		if(f_EnterGameCountTime > 0.0f)
			return;
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageCancelReady();
	}
	
	//显示准备图片，隐藏取消准备图片
	public	void	ShowReady()
	{
		m_GetReadyButton.localPosition = vec_Back;
		m_CancelReadyButton.localPosition = vec_Forward;
		
		//执行CancelReady的出现动画
		m_CancelReadyButton.animation.Play();
		PlayCommonSound();
	}
	
	//显示取消，隐藏准备
	public	void	ShowCancelReady()
	{
		m_GetReadyButton.localPosition = vec_Forward;
		m_CancelReadyButton.localPosition = vec_Back;
		
		m_GetReadyButton.animation.Play();
		PlayCommonSound();
	}
	
	//初始化玩家列表
	public	void	SetPlayerInfoList(MSG_AnimalDeskRoleArrayList animalDeskRoleAL)
	{
		string strLv = string.Empty;
		// Levels 1 and 2 clear isTeam and levels 3 to 5 set it; an unknown level string leaves
		// gameMode and isTeam unchanged and shows an empty mode name.
		switch(animalDeskRoleAL.lv)
		{
		case "Level_1":
			gameMode = enum_GameName.叠叠乐;
			strLv = enum_GameName.叠叠乐.ToString ();
			isTeam = false;
			break;
		case "Level_2":
			gameMode = enum_GameName.红色之争;
			strLv = enum_GameName.红色之争.ToString ();
			isTeam = false;
			break;
		case "Level_3":
			gameMode = enum_GameName.足球迷;
			strLv = enum_GameName.足球迷.ToString ();
			isTeam = true;
			break;
		case "Level_4":
			gameMode = enum_GameName.智取敌营;
			strLv = enum_GameName.智取敌营.ToString ();
			isTeam = true;
			break;
		case "Level_5":
			gameMode = enum_GameName.一起送汉堡;
			strLv = enum_GameName.一起送汉堡.ToString ();
			isTeam = true;
			break;
		}
		//设置界面上显示的文字
		m_deskName.GetComponent<UILabel>().text = "房间号:"+animalDeskRoleAL.desk;
		m_GameMode.GetComponent<UILabel>().text = "模式:"+strLv;
		str_GameMode = strLv;
		str_DeskName = animalDeskRoleAL.desk;
		
		//添加列表上的玩家信息
		for(int i = 0; i < animalDeskRoleAL.list.Count; i++)
		{
			AddPlayerInfo(animalDeskRoleAL.list[i]);
		}
		
		// tlp is the table size, and locking happens after the players are added. Open seats: 6
		// leaves 0,1,2,4,5,6; 4 leaves 0,1,4,5; 2 leaves 0 and 4; any other size locks none.
		if(animalDeskRoleAL.tlp == 6)	//	桌子提供了6个位置
		{
			UnEnableChangePositionButton(3);
			UnEnableChangePositionButton(7);
		}
		else if(animalDeskRoleAL.tlp == 4)
		{
			UnEnableChangePositionButton(2);
			UnEnableChangePositionButton(6);
			UnEnableChangePositionButton(3);
			UnEnableChangePositionButton(7);
		}
		else if(animalDeskRoleAL.tlp == 2)
		{
			UnEnableChangePositionButton(1);
			UnEnableChangePositionButton(2);
			UnEnableChangePositionButton(6);
			UnEnableChangePositionButton(3);
			UnEnableChangePositionButton(5);
			UnEnableChangePositionButton(7);
		}
	}
	
	//不让改变位置，并且显示相应锁的图标
	private	void	UnEnableChangePositionButton(int a)
	{
		// The bounds check covers m_positionButton only; m_lockGO is indexed with the same a.
		if((m_positionButton != null) && (m_positionButton.Length > a))
		{
			//禁用选位按钮
			m_positionButton[a].GetComponent<UIButtonMessage>().enabled = false;
			//改变精灵颜色
			m_positionButton[a].GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
			m_lockGO[a].SetActive(true);
		}
	}
	
	//显示聊天泡泡
	public	void	ShowPlayerChatMsg(MSG_Chat chatMsg)
	{
		if(m_PlayerInfoDic.ContainsKey(chatMsg.ac))
		{
			// The message arrives Base64-encoded; chats from accounts without a display object are
			// dropped.
			StartCoroutine(m_PlayerInfoDic[chatMsg.ac].GetComponent<cls_PlayerInfoShow>().ShowChatMsg(cls_Base64.DecodeBase64(chatMsg.msg)));	//发送接受到的信息
		}
	}
	#region 玩家信息处理
	//添加玩家到房间内
	public	void	AddPlayerInfo(MSG_AnimalDeskRole animalDeskRole)
	{	print(animalDeskRole.account);
		//	判断玩家信息是否已经存在(账号信息作为索引)
		if(m_AnimalDeskRoleAL.ContainsKey(animalDeskRole.account))
		{
			// A repeated account is ignored, which also keeps the Hashtable.Add below from
			// throwing.
			return;
		}
		
		//判断是否是自己进入了大厅 ---自己的座位进行判断
		if(animalDeskRole.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)	//对比的就是自己生成的玩家的ID
				i_myStationID = animalDeskRole.deskStation;		//玩家ID就是玩家自己所赋予的存储其在所选房间的位置信息
		
		//	生成房间内展示的玩家信息
		GameObject	objPlayerInfo = Instantiate(Resources.Load("Prefabs/Room/PlayerInfo")) as GameObject;
		// deskStation must index m_PlayerPositionGO; the new object becomes that seat's child,
		// which is what marks the seat as occupied.
		objPlayerInfo.transform.parent = m_PlayerPositionGO[animalDeskRole.deskStation].transform;
		objPlayerInfo.transform.localScale = Vector3.one;
		objPlayerInfo.transform.localPosition = Vector3.one;
		
		//添加帐号对应的玩家数值
		m_AnimalDeskRoleAL.Add(animalDeskRole.account,animalDeskRole);
		//初始化玩家信息
		objPlayerInfo.GetComponent<cls_PlayerInfoShow>().IntialPlayerInfo(animalDeskRole);
		
		// Dictionary.Add throws on an existing key, so any stale entry is dropped first.
		if(m_PlayerInfoDic.ContainsKey(animalDeskRole.account))
		{
			m_PlayerInfoDic.Remove(animalDeskRole.account);
		}
		
		m_PlayerInfoDic.Add(animalDeskRole.account,objPlayerInfo);
		//更新自己座位的显示
		ChangeMyStationColor();
	}
	//发信息的玩家变换座位
	public	void	ChangeStation(MSG_ExchangeStation change)
	{
		if(!m_AnimalDeskRoleAL.ContainsKey(change.account))
		{
			return;
		}
		// The local seat is matched by account here, while AddPlayerInfo matches by animalId.
		if(change.account == cls_PlayerData.GetPlayerData().GetMyAnimal().account)
		{
			i_myStationID = change.to;

		}
		//	找到（role对象）玩家Info对象
		GameObject	objPlayerInfo = null;
		// The moved object is the source seat's first child; if that seat is empty, only the local
		// seat index may change and the stored deskStation stays as it was.
		if(m_PlayerPositionGO[change.from].transform.GetChildCount() > 0)		//	玩家原来对象的位置
		{
			objPlayerInfo = m_PlayerPositionGO[change.from].transform.GetChild(0).gameObject;
		}
		
		if(objPlayerInfo != null)
		{
			objPlayerInfo.transform.parent = m_PlayerPositionGO[change.to].transform;
			objPlayerInfo.transform.localScale = Vector3.one;
			objPlayerInfo.transform.localPosition = Vector3.one;
			((MSG_AnimalDeskRole)m_AnimalDeskRoleAL[change.account]).deskStation = change.to;
		}
		
		ChangeMyStationColor();	//	更新自己座位的显示
	}
	//更改显示自己在房间的座位---非队长模式下的
	private	void ChangeMyStationColor()
	{
		if(isTeam)
			return;
		
		for(int i = 0 ; i <  sprite_pision.Length; i++)
		{
			// Example: with i_myStationID 2, sprite 2 gets Ui_Room_Role_02 and every other sprite
			// gets Ui_Room_Role_01.
			if(i_myStationID == i)	//本机信息对应的位置信息
				sprite_pision[i].spriteName = "Ui_Room_Role_02";
			else
				sprite_pision[i].spriteName = "Ui_Room_Role_01";
		}
	}
	
	/// <summary>
	/// One parameterless wrapper per seat 0 to 7, so each seat button can name its own handler.
	/// </summary>
	private	void CallBackRequestToPosition0()
	{
		CallBackRequestToPosition(0);
	}
	
	private	void CallBackRequestToPosition1()
	{
		CallBackRequestToPosition(1);
	}
	
	private	void CallBackRequestToPosition2()
	{
		CallBackRequestToPosition(2);
	}
	
	private	void CallBackRequestToPosition3()
	{
		CallBackRequestToPosition(3);
	}
	
	private	void CallBackRequestToPosition4()
	{
		CallBackRequestToPosition(4);
	}
	
	private	void CallBackRequestToPosition5()
	{
		CallBackRequestToPosition(5);
	}
	
	private	void CallBackRequestToPosition6()
	{
		CallBackRequestToPosition(6);
	}
	
	private	void CallBackRequestToPosition7()
	{
		CallBackRequestToPosition(7);
	}
	
	//请求换位--服务器进行分析
	private	void CallBackRequestToPosition(int a)
	{
		// A request is sent only for an existing, empty seat; the seat itself moves only when
		// ChangeStation runs.
		if(!isReady		//倒计时给的标识
			&& m_PlayerPositionGO !=null 
			&& m_PlayerPositionGO.Length > a 
			&& m_PlayerPositionGO[a].transform.GetChildCount() == 0)
		{	//未开始准备 当数组下标不超出限制 相应的区域没有显示玩家位置信息
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestChangeStation(a);
		}
	}
	//得到列表内的玩家信息--便于寻址查看
	public	Hashtable		GetAnimalDeskRoleAL()
	{
		// Returns the live table, so changes made by callers affect this manager.
		return m_AnimalDeskRoleAL;
	}
	
	//从房间内移除玩家--通过玩家的账户名称信息进行查找
	public	void			RemovePlayerFromDesk(string accountName)
	{
		if((m_AnimalDeskRoleAL != null) && m_AnimalDeskRoleAL.Contains(accountName))
		{
			// The seat comes from the stored deskStation; its first child is destroyed, then the
			// account is removed from both collections.
			if(m_PlayerPositionGO[((MSG_AnimalDeskRole)m_AnimalDeskRoleAL[accountName]).deskStation].transform.GetChildCount() > 0)
			{
				Destroy(m_PlayerPositionGO[((MSG_AnimalDeskRole)m_AnimalDeskRoleAL[accountName]).deskStation].transform.GetChild(0).gameObject);
			}
			m_AnimalDeskRoleAL.Remove(accountName);
			m_PlayerInfoDic.Remove(accountName);
		}
	}
	#endregion
}
