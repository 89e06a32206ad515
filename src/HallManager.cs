/*
 * Runs the main hall screen. Awake registers the instance, starts loading five morpher JSON files,
 * resets network and camera state, starts the hall music and makes sure a talking UI exists. Start
 * then runs the new-player guide, which may return early; otherwise it acts on i_HallGameMode,
 * asks for a mission bubble, and shows the daily reward and the shop hint. Button callbacks swap
 * m_MainPage for other panels, mostly prefabs loaded from Resources. Update polls the room list
 * while b_RoomList is set. UpdataRoomList, SetCoinAndMoneyAndStar and ShowMissionTip rebuild UI
 * from data passed in, and other code can reach this object through shareInstance.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// Hall manager.
/// 处理大厅的逻辑，内外按钮的调用，
/// 弹窗按钮显示隐藏按钮的按下。
/// </summary>
public class HallManager : MonoBehaviour
{	
	/// <summary>
	/// Holds the most recently awakened HallManager; it stays null until Awake runs and is never
	/// created on demand.
	/// </summary>
	private static HallManager instance = null;

	/// <summary>
	/// Read-only access to the registered instance; callers that run before any Awake get null.
	/// </summary>
	public static HallManager shareInstance
	{
		get
		{
			return instance;
		}
	}

/// <summary>
///  GameObject 类型公有变量。房间列表选项组。
/// </summary>
	public GameObject[] m_roomCheckBoxGO;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_hallEffect;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_LoginReward;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_GameOption;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_GameHall;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_CommonUI;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_MainPage;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_ShoppingMall;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public	GameObject	m_AssignmentUI;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public	GameObject	m_AssignmentRewardUI;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_GameRoomUI;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_GameRoomList;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_GameRoomGrid;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_buttonGroupAnim;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	[HideInInspector]
	public GameObject m_GameBegin;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public UISprite m_headSprite;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_nickName;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_level;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_Gold;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_Star;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_Money;
	/// <summary>
	/// GameObject 类型公有变量。
	/// </summary>
	public GameObject m_shopMention;

	/// <summary>
	/// int 类型私有变量。
	/// </summary>
	private int i_CurrentRoomCheckBoxID;
	/// <summary>
	/// float 类型私有变量。
	/// </summary>
	private float f_CurTime;
	/// <summary>
	/// float 类型私有变量。每次刷新房间列表时间。
	/// </summary>
	private float f_FreshTime = 15f;
	/// <summary>
	/// bool 类型私有变量。
	/// </summary>
	private bool b_RoomList;
	/// <summary>
	/// 右下按钮组是否是关闭状态。
	/// </summary>
	private	bool	b_IsClosedButtonGroup = true;
	
	/// <summary>
	///  GameObject 类型公有变量。游戏设置的操控界面
	///  0.重力感应  1 延迟感应
	/// </summary>
	public	GameObject[] m_ControlCheck;
	/// <summary>
	/// 显示新手提示选项
	/// </summary>
	public	GameObject[] m_isShowNewPlayerMention;
	/// <summary>
	///  GameObject 类型公有变量。游戏设置的声音条
	/// </summary>
	public	GameObject	m_soundSlider;
	/// <summary>
	///  GameObject 类型公有变量。游戏设置的音乐条
	/// </summary>
	public	GameObject	m_musicSlider;

    
   	/// <summary>
   	/// Filled from a component on this same GameObject by Start or NewGuideButtonShow; InitGameHall
   	/// uses it only after calling NewGuideButtonShow, which fills it when empty.
   	/// </summary>
   	[HideInInspector]
	public	UI_HallNewGuideManager	m_NewGuideUI;

	/// <summary>
	/// Set true only at the very end of InitMorpherData, after all five slots are assigned; Awake
	/// and GetMorData check it before starting another load.
	/// </summary>
	[HideInInspector]
	public	bool	b_InitMorData = false;

	/// <summary>
	/// Five slots filled in a fixed file order by InitMorpherData; every entry stays null until its
	/// file has been read and deserialized.
	/// </summary>
	public MorpherJsonInfo[] m_MorDatas = new MorpherJsonInfo[5];

    /// <summary>
    /// Static, so its value outlives this component; Start opens the game-begin screen for 1 or 2,
    /// the mission list for 3 or 4, and does neither for any other value.
    /// </summary>
    public static int i_HallGameMode = 0;

    void Awake()
    {
		// Reset here so that Start, which runs after Awake, sees the bubble flag enabled unless
		// something cleared it in between.
		b_ShowMissionBubbleTips=true;
			
        // Registered before the rest of Awake so that shareInstance.GetComponent calls in Start
        // and InitGameHall resolve to this object.
        instance = this;
	
		if (!b_InitMorData)
		{
			// On non-Android platforms the coroutine has no yield, so StartCoroutine runs it to
			// the end and b_InitMorData is true when this returns; on Android it yields on each
			// file and finishes over later frames.
			StartCoroutine( InitMorpherData() );
		}

        // Unity's CancelInvoke drops any pending Invoke of ConnectTimeOut on the network object,
        // so a timeout scheduled before reaching the hall does not fire here.
        cls_SmartFoxNetwork.GetSmartFoxNetwork().CancelInvoke("ConnectTimeOut");
        cls_ObjectCClass.DestroyWaittingAlart();
        UICamera.ResetEnableCamera();
		
		GlobalController.GetThis().PlayBGMusic (MUSIC_BG.Background_Hall_Happy_01);

        // Fills the currency labels by name through Unity's Invoke, 0.1 seconds later rather than
        // during Awake.
        Invoke("ShowCoinAndMoneyAndStar", 0.1f);

        GameObject obj;

        // Reuses the existing talking manager when there is one; otherwise a new prefab is created
        // and named UI_talking, which is the name CallBackLanguage and UpdateLanguageChoice look
        // up with GameObject.Find.
        if (TalkingManager.GetTalkingManager()  && TalkingManager.GetTalkingManager().gameObject)
        {
            obj = TalkingManager.GetTalkingManager().gameObject;
        }
        else
        {
            obj = (GameObject)Instantiate(Resources.Load("Prefabs/Talking/UI_talking"));
            obj.name = "UI_talking";
        }
        // Either way the network object receives the TalkingManager component of the chosen
        // object.
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SetTalkingManager(obj.GetComponent<TalkingManager>());
    }

    void Start()
    {
        // Guide steps that return early skip the game-mode handling, the mission bubble request and
        // the daily reward and shop hint below.
        if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
        {
            m_NewGuideUI = GetComponent<UI_HallNewGuideManager>();
            NewGuideButtonShow();

            // Step 0 means the guide has not started: its first step is shown and the rest of
            // Start is skipped.
            if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 0)
            {
                m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
                return;
            }
            else if (!GlobalController.GetThis().m_TechingInfo.b_BackToHallFrist
                     && GlobalController.GetThis().m_TechingInfo.b_CollectCoinFristIn)
            {
                GlobalController.GetThis().m_TechingInfo.b_BackToHallFrist = true;
                GlobalController.GetThis().SaveTechingInfo();

                GlobalController.m_CurrentGameSettings.i_NewGuideStep = 10;
                m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);                
                return;
            }
            else if (GlobalController.GetThis().m_TechingInfo.b_DieDieLeFristDone
                     && !GlobalController.GetThis().m_TechingInfo.b_DieDieLeShowGetReward)
            {
                GlobalController.GetThis().m_TechingInfo.b_DieDieLeShowGetReward = true;
                GlobalController.GetThis().SaveTechingInfo();

                GlobalController.m_CurrentGameSettings.i_NewGuideStep = 30;
                // shareInstance is this object after Awake, so this reaches the same
                // UI_HallNewGuideManager as m_NewGuideUI.
                shareInstance.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep); 
                return;
            }
        }

        // Reached only when the guide is off or none of its three branches returned.
        if (i_HallGameMode == 1 || i_HallGameMode == 2)
        {
            GameBegin();
        }
        else if (i_HallGameMode == 3 || i_HallGameMode ==4)
        {
            MissionListShow();
        }

        // The bubble request goes out only while the flag is on and the mission button is visible;
        // the reply is shown through ShowMissionTip.
        if (b_ShowMissionBubbleTips && button_Mission.activeSelf)
        {
            AskForMissionTip();
        }

        // ShowTodayReword clears the daily data afterwards, so its window appears once per data
        // set.
        ShowTodayReword();
        CheckShowMention();
    }
	
	/// <summary>
	/// 大厅Update,设置每15秒自动更新房间列表，房间数量，当前房间状态为开启则
	/// 发起刷新房间列表请求
	/// </summary>
	void Update()
	{
		if(b_RoomList)
		{
			// Accumulates frame time; at 60 frames per second (about 0.0167 s each) the strict
			// greater-than test passes after roughly 900 frames, just over 15 seconds.
			f_CurTime = f_CurTime + Time.deltaTime;
			if(f_CurTime > f_FreshTime)
			{
				// Index 0 requests the general room list and any other index requests the friend
				// room list, the same choice OnActivate makes when the tab changes.
				if(i_CurrentRoomCheckBoxID == 0)
				{
					cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestRoomList();
				}
				else
				{
					cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestFriendRoomList();
				}
				// Reset to 0 instead of subtracting f_FreshTime, so the overshoot of the last
				// frame is dropped and each wait starts from zero.
				f_CurTime = 0;
			}
		}
	}

    /// <summary>
    /// Re-shows the main page and re-runs the guide checks, covering steps 31, 40, 50 and 60, then
    /// asks for the mission bubble under the same condition as Start.
    /// </summary>
    public void InitGameHall()
    {
        if (!m_MainPage.activeSelf)
        {
            m_MainPage.SetActive(true);
        }

        if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
        {
        
            NewGuideButtonShow();

            // NewGuideButtonShow has just hidden the mall button and re-shows it only after the
            // DieDieLe reward prompt, so step 31 turns it on itself before showing the step.
            if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 31)
            {
                if (!m_NewGuideUI.button_Mall.activeSelf)
                {
                    m_NewGuideUI.button_Mall.SetActive(true);
                }

                m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            }
            else if (GlobalController.GetThis().m_TechingInfo.b_ShopBuyItemDone
                     && !GlobalController.GetThis().m_TechingInfo.b_ShowDaTingDone)
            {
                GlobalController.m_CurrentGameSettings.i_NewGuideStep = 40;
                m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);

                GlobalController.GetThis().m_TechingInfo.b_ShowDaTingDone = true;
                GlobalController.GetThis().SaveTechingInfo();
            }

            // These checks are separate ifs, so they also run after the branches above; a step set
            // to 40 there matches neither 50 nor 60.
            if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 50)
            {             
                shareInstance.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            }

            if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention
                && GlobalController.m_CurrentGameSettings.i_NewGuideStep == 60)
            {
                shareInstance.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            }
        }

        if (b_ShowMissionBubbleTips && button_Mission.activeSelf)
        {
            AskForMissionTip();
        }
    }

    /// <summary>
    /// Hides the mall, mission and ranking buttons and moves the talking panel down 100, then
    /// brings each back from saved teaching flags. Mission returns after the first hall return,
    /// Mall after the DieDieLe reward prompt, and Ranking with the panel back at y 0 after the hall
    /// step. Example: with only b_BackToHallFrist true, the player sees just the mission button,
    /// and the panel stays at y -100.
    /// </summary>
    private void NewGuideButtonShow()
    {
        // Unity objects test false when unassigned, so this fills the reference on first use from
        // InitGameHall or Start.
        if (!m_NewGuideUI)
        {
            m_NewGuideUI = GetComponent<UI_HallNewGuideManager>();
        }
        if (m_NewGuideUI.button_Mall.activeSelf)
        {
            m_NewGuideUI.button_Mall.SetActive(false);
        }
        if (m_NewGuideUI.button_Mission.activeSelf)
        {
            m_NewGuideUI.button_Mission.SetActive(false);
        }

        if (m_NewGuideUI.button_Ranking.activeSelf)
        {
            m_NewGuideUI.button_Ranking.SetActive(false);
        }

        if (TalkingManager.GetTalkingManager() && TalkingManager.GetTalkingManager().gameObject)
        {
            TalkingManager.GetTalkingManager().m_SimpleTalkingPanel.transform.localPosition = new Vector3(0,-100,0);
        }


        if (GlobalController.GetThis().m_TechingInfo.b_BackToHallFrist && !m_NewGuideUI.button_Mission.activeSelf)
        {
            m_NewGuideUI.button_Mission.SetActive(true);
        }

        if (GlobalController.GetThis().m_TechingInfo.b_DieDieLeShowGetReward && !m_NewGuideUI.button_Mall.activeSelf)
        {
            m_NewGuideUI.button_Mall.SetActive(true);
        }


        if (GlobalController.GetThis().m_TechingInfo.b_ShowDaTingDone)
        {
            if (!m_NewGuideUI.button_Ranking.activeSelf)
            {
                m_NewGuideUI.button_Ranking.SetActive(true);
            }

            if (TalkingManager.GetTalkingManager() && TalkingManager.GetTalkingManager().gameObject)
            {
                TalkingManager.GetTalkingManager().m_SimpleTalkingPanel.transform.localPosition = new Vector3(0,0,0);
            }
        }
    }

    private void CheckShowMention()
    {
        // Hidden first, so the hint shows only when both conditions below hold.
        m_shopMention.SetActive(false);
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().grade >= 3)
        {
            // The key is the animal id followed by "_shop", e.g. id 7 gives "7_shop"; ShoppingMall
            // writes the same key, so the hint disappears after the shop has been opened once at
            // grade 3 or above.
            string str = cls_PlayerData.GetPlayerData().GetMyAnimal().animalId.ToString() + "_shop";
            if (!PlayerPrefs.HasKey(str))
            {
                m_shopMention.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 显示签到窗口 
    /// </summary>
    private void ShowTodayReword()
    {
        // A window is shown only when daily data exists and its isReward is 0.
        if (GlobalController.animalDailyActive != null
            && GlobalController.animalDailyActive.isReward == 0)
        {
            GameObject gameObject = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_TodayReword"));
            if (gameObject != null)
            {
                gameObject.GetComponent<TodayReword>().ShowTodayReword(GlobalController.animalDailyActive);
            }
        }

        // Cleared whether or not a window was shown, so later Start calls show nothing until the
        // data is set again.
        GlobalController.animalDailyActive = null;

    }

    /// <summary>
    /// 显示排行榜界面  Leaderboard-show
    /// </summary>
    private void ShowLeaderboard()
    {
        // Opens the leaderboard prefab only if no instance exists yet, hiding the main page first;
        // a second call while one is open does nothing.
        if (UI_LeaderBoard.Get_UI_Leaderboard() == null)
        {
            if (m_MainPage.activeSelf)
            {
                m_MainPage.SetActive(false);
            }
            Instantiate(Resources.Load("Prefabs/UI/UI_Hall_Leaderboard"));
        }
    }

    /// <summary>
    /// 显示个人信息修改界面
    /// </summary>
    private void ShowChangeInfo()
    {
        // Same single-instance rule as ShowLeaderboard, for the profile-editing prefab.
        if (UI_HallChangeInfo.Get_UI_ChangeInfo() == null)
        {
            if (m_MainPage.activeSelf)
            {
                m_MainPage.SetActive(false);
            }
            Instantiate(Resources.Load("Prefabs/UI/UI_Hall_ChangeInfo"));
        }
    }

	//打开才关闭按钮组
	private	void	OnCallBackOpenOrCloseButtonGroup()
	{
		// The flag starts true, so the first call plays the open animation; it flips after each
		// call, so calls alternate open and close.
		if(b_IsClosedButtonGroup)
		{
			m_buttonGroupAnim.animation.Play("hallButtonOpen");
		}
		else
		{
			m_buttonGroupAnim.animation.Play("hallButtonClose");
		}
		
		b_IsClosedButtonGroup = !b_IsClosedButtonGroup;
	}
    /// <summary>
    /// 大厅中的动画界面是否播放
    /// </summary>
    /// <param name="isshow">If set to <c>true</c> isshow.</param>
    public	void	IsShowHallEffect(bool  isshow)
	{
		// Changes the effect object only when its state differs from the requested one.
		if(isshow)
		{
			if(!m_hallEffect.activeSelf)
			{
				m_hallEffect.SetActive(true);
			}
		}
		else
		{
			if(m_hallEffect.activeSelf)
			{
				m_hallEffect.SetActive(false);
			}
		}
	}

    /// <summary>
    /// 显示 金币、米币、星星数
    /// </summary>
    private void ShowCoinAndMoneyAndStar()
    {
        // Both checks guard the delayed call from Awake and the call from UpdateLanguageChoice;
        // with no player data nothing is updated.
        if (cls_PlayerData.GetPlayerData() != null && cls_PlayerData.GetPlayerData().GetMyAnimal() != null)
        {
            SetCoinAndMoneyAndStar(cls_PlayerData.GetPlayerData().GetMyAnimal().jb, cls_PlayerData.GetPlayerData().GetMyAnimal().yb, cls_PlayerData.GetPlayerData().GetMyAnimal().yb, cls_PlayerData.GetPlayerData().GetMyAnimal().grade);
        }
    }

    /// <summary>
    /// 转换语言
    /// </summary>
	private void CallBackLanguage()
	{
        GlobalController.GetThis().PlayUICommonSoundSure();
		// Switches CN to EN; any other value, EN included, becomes CN.
		if (GlobalController.current_Language == global::Language.CN)
		{
			GlobalController.current_Language = global::Language.EN;
		}
		else
		{
			GlobalController.current_Language = global::Language.CN;
		}
		
		GlobalController.SaveLanguage(GlobalController.current_Language);

		if(m_GameHall != null)
		{
            // Attaches an AutoAdapted and calls SetIsLoadLanguageOrPosition(true) on the first
            // AutoAdapted found on the hall object, so it reloads for the new language.
            m_GameHall.AddComponent<AutoAdapted>();
            m_GameHall.GetComponent<AutoAdapted>().SetIsLoadLanguageOrPosition(true);

		}

        // Found by the name Awake gives to a newly created talking prefab.
        GameObject talking = GameObject.Find("UI_talking");
        if (talking != null)
        {
            talking.AddComponent<AutoAdapted>();
            talking.GetComponent<AutoAdapted>().SetIsLoadLanguageOrPosition(true);
        }
	}

    /// <summary>
    /// 初始化游戏设置
    /// </summary>
	private	void	InitialOption()
	{
		// Copies the saved volumes into the sliders, then sets the initial checked state of each
		// checkbox pair.
		m_musicSlider.GetComponent<UISlider>().sliderValue =  GlobalController.m_CurrentGameSettings.f_MusicVolume;
		
		m_soundSlider.GetComponent<UISlider>().sliderValue =  GlobalController.m_CurrentGameSettings.f_SoundVolume;

        // Control type 0 checks box 0; any other value checks box 1.
        if (GlobalController.m_CurrentGameSettings.i_ControlType == 0)
        {
            m_ControlCheck[0].GetComponent<UICheckbox>().startsChecked = true;
            m_ControlCheck[1].GetComponent<UICheckbox>().startsChecked = false;
        }
        else
        {
            m_ControlCheck[1].GetComponent<UICheckbox>().startsChecked = true;
            m_ControlCheck[0].GetComponent<UICheckbox>().startsChecked = false;
        }

        // This pair is set from the language: EN checks box 0 and any other language checks box 1,
        // matching UpdateLanguageChoice, where id 0 selects EN.
        if (GlobalController.current_Language == Language.EN)
        {
            m_isShowNewPlayerMention[0].GetComponent<UICheckbox>().startsChecked = true;
            m_isShowNewPlayerMention[1].GetComponent<UICheckbox>().startsChecked = false;
        }
        else
        {
            m_isShowNewPlayerMention[1].GetComponent<UICheckbox>().startsChecked = true;
            m_isShowNewPlayerMention[0].GetComponent<UICheckbox>().startsChecked = false;
        }
	}

    private void CallBackCreateRoom()
    {
        Instantiate(Resources.Load("Prefabs/UI/UI_CreateRoomConfirm"));
    }

    private void CallBackQuickGame()
    {
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestQuickGame();
    }

	/// <summary>
	/// 设置金币、米币、星星显示内容
	/// </summary>
	/// <param name="i_Coin">金币</param>
	/// <param name="i_Money">米币</param>
	/// <param name="i_Star">星星</param>
	public void SetCoinAndMoneyAndStar(int i_Coin, int i_Money, int i_Star, int i_grad)
	{
		// Numbers become text through string concatenation; the nickname always comes from the
		// current player data, not from a parameter.
		m_Gold.GetComponent<UILabel>().text = "" + i_Coin;
		m_Star.GetComponent<UILabel>().text = "" + i_Star;
		m_Money.GetComponent<UILabel>().text = "" + i_Money;
		m_level.GetComponent<UILabel>().text = "" + i_grad;
		m_nickName.GetComponent<UILabel>().text = cls_PlayerData.GetPlayerData().GetMyAnimal().userName;
        // The head sprite name is the icon prefix plus headImageId + 1, so id 0 selects the sprite
        // ending in "1".
        m_headSprite.spriteName = global::ImageName.ImageName_HeadIcon + (cls_PlayerData.GetPlayerData().GetMyAnimal().headImageId + 1).ToString();
	}

    /// <summary>
    /// Overload for an AnimalChange update: refreshes gold, level, money and head icon, and leaves
    /// the star and nickname labels as they are.
    /// </summary>
    public void SetCoinAndMoneyAndStar(AnimalChange changeInfo)
    {
        m_Gold.GetComponent<UILabel>().text = changeInfo.jb.ToString();
        m_level.GetComponent<UILabel>().text = changeInfo.grade.ToString();
        m_Money.GetComponent<UILabel>().text = changeInfo.yb.ToString();
        m_headSprite.spriteName = global::ImageName.ImageName_HeadIcon + (cls_PlayerData.GetPlayerData().GetMyAnimal().headImageId + 1).ToString();
    }
	/// <summary>
	/// 设置金币、米币显示内容
	/// </summary>
	/// <param name="i_Coin">金币</param>
	/// <param name="i_Money">米币</param>
	public void SetCoinAndMoney(int i_Coin, int i_Money)
	{
		// Updates gold, money and head icon only; level, star and nickname keep their old text.
		m_Gold.GetComponent<UILabel>().text = "" + i_Coin;
		m_Money.GetComponent<UILabel>().text = "" + i_Money;
		m_headSprite.spriteName = global::ImageName.ImageName_HeadIcon + (cls_PlayerData.GetPlayerData().GetMyAnimal().headImageId + 1).ToString();
	}

	/// <summary>
	/// 按钮操作公共音效
	/// </summary>
	public void PlayCommonSound()
	{
		GlobalController.GetThis().PlayUICommonSound();
	}

	/// <summary>
	/// 每日登陆
	/// </summary>
	public void	LoginRewardConfirm()
	{
		m_LoginReward.SetActive(false);
		PlayCommonSound();
	}
	
	/// <summary>
	/// 开始游戏
	/// </summary>
	public void GameModelSelect()
	{
		Application.LoadLevel("GameSelect");
		PlayCommonSound();
	}
	
	/// <summary>
	/// 回到主界面
	/// </summary>
	public void GameHallBack()
	{
		if(m_GameHall.activeSelf)
		{
			m_GameHall.SetActive(false);
		}
		
		if(!m_MainPage.activeSelf)
		{
			m_MainPage.SetActive(true);
		}
		
		PlayCommonSound();
	}
	
	/// <summary>
	/// Looks for a checked room tab whose index differs from the current one; re-checking the
	/// current tab does nothing.
	/// </summary>
	private void OnActivate()
	{
		for(int i = 0; i<m_roomCheckBoxGO.Length;i++)
		{
			if(m_roomCheckBoxGO[i].GetComponent<UICheckbox>().isChecked)
			{
				if(i != i_CurrentRoomCheckBoxID)
				{
					// Before the new list arrives, the grid moves back to the origin and its clip
					// range to (0, -47), keeping the old width and height, and the old room items
					// are destroyed.
					m_GameRoomGrid.transform.localPosition = Vector3.zero;
                    Vector4 vPanel = m_GameRoomGrid.GetComponent<UIPanel>().clipRange;
                    m_GameRoomGrid.GetComponent<UIPanel>().clipRange = new Vector4(0, -47, vPanel.z, vPanel.w);
					foreach(Transform child in m_GameRoomGrid.transform)
                	{
                        Destroy(child.gameObject);  
                    }
					
					// Stored before the request, so Update's 15-second poll asks for the same list
					// as this immediate request.
					i_CurrentRoomCheckBoxID = i;
					if(i_CurrentRoomCheckBoxID == 0)
					{
						cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestRoomList();
					}
					else
					{
						cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestFriendRoomList();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 游戏大厅 添加房间界面 vs模式
	/// </summary>
	public void GameHall()
	{
		// Toggles the room list. Opening shows the room UI and list, hides the login reward and
		// starts polling; closing stops polling, resets the timer and clears the grid.
		if(!m_GameRoomUI.activeSelf)
		{
			m_GameRoomUI.SetActive(true);
			if(!m_GameRoomList.activeSelf)
			{
				m_GameRoomList.SetActive(true);
			}
			
	        if(m_LoginReward.activeSelf)
			{
				m_LoginReward.SetActive(false);
			}
			
			b_RoomList = true;
			
		}
		else
		{
			b_RoomList = false;
			// With the timer at 0, the next opening waits the full 15 seconds before its first
			// poll.
			f_CurTime = 0;
			m_GameRoomUI.SetActive(false);
			if(m_GameRoomList.activeSelf)
			{
				
				m_GameRoomList.SetActive(false);
			}
            m_GameRoomList.transform.localPosition = Vector3.zero;

			// Unity's Destroy takes effect after the current frame, so removing children while
			// iterating the transform does not disturb the loop.
			foreach(Transform child in m_GameRoomGrid.transform)
            {
                Destroy(child.gameObject);  
            }
		}
		
		
		if(m_ShoppingMall != null)
		{
			// Any open shop instance is destroyed on both paths.
			Destroy(m_ShoppingMall);
		}
		PlayCommonSound();
	}
	
	public void UpdataRoomList(MSG_RoomInfoList RoomList)
	{
		// Old items are destroyed only at the end of the frame, so for that frame they sit
		// alongside the new ones; an empty list leaves the grid empty.
		foreach(Transform child in m_GameRoomGrid.transform)
         {
            Destroy(child.gameObject);  
        }
		m_GameRoomList.transform.localPosition = Vector3.zero;
        for(int i = 0;i < RoomList.list.Count;i++)
		{
			GameObject RoomListItem = (GameObject)Instantiate(Resources.Load("Prefabs/Room/RoomItem"));
            RoomListItem.GetComponent<RoomListItem>().SetRoomInfo(RoomList.list[i].name, RoomList.list[i].mode, RoomList.list[i].currNum, RoomList.list[i].tlp,RoomList.list[i].lv);
            RoomListItem.transform.parent = m_GameRoomGrid.transform;
            RoomListItem.transform.localScale = Vector3.one;
            // Items stack downward 80 units apart from y 120: index 0 at 120, index 1 at 40, index
            // 2 at -40.
            RoomListItem.transform.localPosition = new Vector3(0, 120 - 80 * i, 0);
		}
	}

	public void CallBackRequestShoppingList()
	{
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestMyProp();
	}
	
	public 	void	ShoppingMall()
	{
        // Without the shop item table, this returns before anything else: no key is written, no
        // sound plays and the main page stays.
        if (ShopUI.GetShopPropHashTable() == null)
	    {
	        return;
	    }
        // Writes the same "<animalId>_shop" key that CheckShowMention looks for, so the shop hint
        // stays off from now on.
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().grade >= 3)
        {
            string str = cls_PlayerData.GetPlayerData().GetMyAnimal().animalId.ToString() + "_shop";
            if (!PlayerPrefs.HasKey(str))
            {
                PlayerPrefs.SetInt(str, 1);
            }
        }
		// Keeps a single shop instance; the equipment request goes out only when a new one is
		// created.
		if(m_ShoppingMall == null)
		{
			m_ShoppingMall = (GameObject)Instantiate(Resources.Load("Prefabs/Shop/UIShop(2D)"));
			m_ShoppingMall.name = "UIShop(2D)";
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestMyEquip(cls_PlayerData.currentChoicePlayer);
		}
		
		if(m_MainPage.activeSelf)
		{
			m_MainPage.SetActive(false);
		}

		PlayCommonSound();
	}
	
	/// <summary>
	/// 关闭商店UI显示大厅
	/// </summary>
	public void	ShoppingMallBack()
	{
		if(!m_MainPage.activeSelf)
		{
			m_MainPage.SetActive(true);
		}
		
		if(m_ShoppingMall != null)
		{
			Destroy(m_ShoppingMall);
		}
		PlayCommonSound();
	}
	
	/// <summary>
	/// 游戏设置界面
	/// </summary>
	public void GameOption()
	{
		// Fills the controls from current settings before the panel is shown, and turns the
		// mission bubble flag off.
		InitialOption();
		b_ShowMissionBubbleTips = false;
		
		GlobalController.GetThis().PlayUICommonSoundSure();
		// Pushes the hall camera tag; GameOptionBack resets the cameras and saves the settings.
		UICamera.SetEnableCameraByTag("Camera_Hall");
		if(!m_GameOption.activeSelf)
		{
			m_GameOption.SetActive(true);
		}
		if(m_MainPage.activeSelf)
		{
			m_MainPage.SetActive(false);
		}

		PlayCommonSound();
	}
	
	public void GameOptionBack()
	{
		GlobalController.GetThis().PlayUICommonSoundReturn();
		UICamera.ResetEnableCamera();
		GlobalController.SaveSettings();
		if(!m_MainPage.activeSelf)
		{
			m_MainPage.SetActive(true);
		}
		if(m_GameOption.activeSelf)
		{
			m_GameOption.SetActive(false);
		}

		PlayCommonSound();
	}
    /// <summary>
    /// Set true by Awake, GameBegin and MissionListShow, and false by GameOption and
    /// GameRoomUIShow; Start and InitGameHall ask for a bubble only while it is true.
    /// </summary>
    private bool b_ShowMissionBubbleTips = true;
    /// <summary>
	/// 进入游戏房间
	/// </summary>
	public void GameRoomUIShow()
	{	
        b_ShowMissionBubbleTips = false;

		GlobalController.GetThis().PlayUICommonSoundSure();

		// While the guide is on and the first DieDieLe run is not done, a message is shown instead
		// when CompareLevelIsLock(1) returns false, and the room list does not open.
		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention 
		   && !GlobalController.GetThis().m_TechingInfo.b_DieDieLeFristDone 
		   && !HallGameBeginManger.CompareLevelIsLock(1))
		{
			GameObject newMessageBox = Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
            newMessageBox.GetComponent<UI_SystemMessgeBox>().SetMessageBox("提示", "解锁叠叠乐多人模式游戏来开启大厅按钮。",
                                              this.gameObject, "");
		}
		else
		{
			if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention
		   		&& GlobalController.m_CurrentGameSettings.i_NewGuideStep == 51)
			{
				shareInstance.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
			}
			
			if(!m_GameRoomUI.activeSelf)
			{
	            // Opens only if the camera tag list is null, empty or does not end with
	            // "Camera_Hall"; with a list ending in "Camera_Hall" nothing happens.
	            if(UICamera.GetCameraTagList() == null ||  UICamera.GetCameraTagList().Count == 0 ||
	               (UICamera.GetCameraTagList() != null && UICamera.GetCameraTagList()[UICamera.GetCameraTagList().Count-1] != "Camera_Hall"))
	            {
	            	UICamera.SetEnableCameraByTag("Camera_Hall");
					m_GameRoomUI.SetActive(true);
					m_GameRoomList.SetActive(true);
					m_MainPage.SetActive(false);
					cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestRoomList();
	            }
			}
			else
			{
				// If the room UI is already open, it is closed, the cameras reset and the main
				// page comes back.
				UICamera.ResetEnableCamera();
				m_GameRoomList.SetActive(false);
				m_GameRoomUI.SetActive(false);
				m_MainPage.SetActive(true);
			}
		}
	}
    
    /// <summary>
    /// 进入成就日常任务url:AssignmentUI-show
    /// </summary>
    public void AssignmentUIShow()
    {
        MissionListShow();
    }

    /// <summary>
    /// Creates a new game-begin prefab on each call; m_GameBegin is also written by
    /// TeachingModeBegin and MissionListShow, so it holds whichever screen was created last.
    /// </summary>
    public void GameBegin()
    {
        b_ShowMissionBubbleTips = true;

        GlobalController.GetThis().PlayUICommonSoundSure();
        m_MainPage.SetActive(false);
        m_GameBegin = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_Hall_GameBegin"));
        m_GameBegin.name = "UI_Hall_GameBegin";
    }

    public void TeachingModeBegin()
    {
        GlobalController.GetThis().PlayUICommonSoundSure();
        m_MainPage.SetActive(false);
        m_GameBegin = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_Hall_TeachingMode"));
        m_GameBegin.name = "UI_Hall_TeachMode";
    }

    public void MissionListShow()
    {
        b_ShowMissionBubbleTips = true;

        // The search is by name, and it finds the screen on later calls only because of the name
        // set just below.
        if (!GameObject.Find("UI_Hall_Mission"))
        {
            GlobalController.GetThis().PlayUICommonSoundSure();
            
            m_MainPage.SetActive(false);
            m_GameBegin = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_Hall_Mission"));
            m_GameBegin.name = "UI_Hall_Mission";
        }
    }

	/// <summary>
	/// 弹窗打开反馈界面
	/// </summary>
	public	void	ShowFeedBack()
	{
		// Also toggles the bottom-right button group, so opening this popup flips it open or
		// closed.
		OnCallBackOpenOrCloseButtonGroup();
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		GameObject	feedback = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_FeedBack"));
										  feedback.name = "UI_FeedBack";
	}
	/// <summary>
	/// 弹窗打开开发者信息界面
	/// </summary>
	public	void	ShowDeveloper()
	{
		// Same group toggle as ShowFeedBack before the developer popup opens.
		OnCallBackOpenOrCloseButtonGroup();
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		GameObject	developer = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_developer"));
									 developer.name = "UI_developer";
	}

    /// <summary>
    /// 显示日常任务领奖时的提示界面
    /// </summary>
    public void GoAssignment()
    {
        // Each call flips the reward panel between shown and hidden.
        if (!m_AssignmentRewardUI.activeSelf)
        {
            m_AssignmentRewardUI.SetActive(true);
        }
        else
        {
            m_AssignmentRewardUI.SetActive(false);
        }
    }
    
	/// <summary>
	/// 未设置时代码触发体感或延迟输入
	/// </summary>
	public	void	OnControlChoice()
	{	
		// Calls UpdateControlChoice for each checked box, in index order.
		for(int i=0;i<m_ControlCheck.Length;i++)
		{
			if(m_ControlCheck[i].GetComponent<UICheckbox>().isChecked)
			{
				UpdateControlChoice(i);
			}
		}
	}

    public void OnLangeuageChoice()
    {
        // Uses the same checkbox pair as OnShowNewPlayer; index 0 means EN here and "show hints"
        // there.
        for (int i = 0; i < m_isShowNewPlayerMention.Length; i++)
        {
            if (m_isShowNewPlayerMention[i].GetComponent<UICheckbox>().isChecked)
            {
                UpdateLanguageChoice(i);
            }
        }
    }
	/// <summary>
	/// 是否显示新手提示
	/// </summary>
	public	void	OnShowNewPlayer()
	{
		for(int i=0;i<m_isShowNewPlayerMention.Length;i++)
		{
			if(m_isShowNewPlayerMention[i].GetComponent<UICheckbox>().isChecked)
			{
				UpdateShowNewPlayerMention(i);
			}
		}
	}
	
	/// <summary>
	/// 刷新输入模式
	/// </summary>
	/// <param name="id">Id.</param>
	private	void	UpdateControlChoice(int	id)
	{
        // The gravity tutorial is offered once: only when it was never offered and the choice
        // switches from type 1 to type 0.
        if (!GlobalController.GetThis().m_TechingInfo.b_AskToInGraveControlGuide 
            && id == 0 && GlobalController.m_CurrentGameSettings.i_ControlType == 1)
        {
            GameObject  sureBox = Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject; 
            // The dialog calls back by method name on this object, so renaming
            // BeginGravityControlGuide or CacelGravityControlGuide breaks the buttons.
            sureBox.GetComponent<UI_YesOrNoMessageBox>().Init2("是否开始体感控制行走方向的教程?", this.gameObject, "BeginGravityControlGuide", this.gameObject, "CacelGravityControlGuide", "确认", "跳过教程");

            // Saved before the player answers, so choosing skip still counts as offered.
            GlobalController.GetThis().m_TechingInfo.b_AskToInGraveControlGuide = true;
            GlobalController.GetThis().SaveTechingInfo();
        }

		// Applied whether or not the dialog appears.
		GlobalController.GetThis().ChangeGameControl(id);
	}

    private void BeginGravityControlGuide()
    {
        LoadSingleModeLevel("Level_92");
    }

    private void CacelGravityControlGuide()
    {
        GameObject newMessageBox = Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
        newMessageBox.GetComponent<UI_SystemMessgeBox>().SetMessageBox("提示", "体感操控教程可以在主界面的教程按钮内查看。",
                                              this.gameObject, "");
    }

    /// <summary>
    /// 刷新是否显示新手提示
    /// </summary>
    /// <param name="id">是否显示新手提示,0为开启，1为关闭.</param>
    private void UpdateShowNewPlayerMention(int id)
    {
        // Index 0 turns the hints on; any other index turns them off.
        GlobalController.GetThis().ChangeIsShowNewPlayerMention(id == 0 ? true : false);
    }

    /// <summary>
	/// 刷新语言选择
	/// </summary>
	/// <param name="id">Id.</param>
	private void UpdateLanguageChoice(int id)
	{
        // On Android this returns at once, so the language is not changed or saved.
        if (Application.platform == RuntimePlatform.Android)
        {
            return;
        }

		// Index 0 selects EN and any other index selects CN, then it is saved and the UI reloaded
		// as in CallBackLanguage.
		if(id == 0)
		{
			GlobalController.current_Language = global::Language.EN;
		}
		else
		{
			GlobalController.current_Language = global::Language.CN;
		}
		
		GlobalController.SaveLanguage(GlobalController.current_Language);

		if(m_GameHall != null)
		{
            m_GameHall.AddComponent<AutoAdapted>();
            m_GameHall.GetComponent<AutoAdapted>().SetIsLoadLanguageOrPosition(true);
		}

        GameObject talking = GameObject.Find("UI_talking");
        if (talking != null)
        {
            talking.AddComponent<AutoAdapted>();
            talking.GetComponent<AutoAdapted>().SetIsLoadLanguageOrPosition(true);
        }
        // Refreshes the labels and nickname after the reload.
        ShowCoinAndMoneyAndStar();
	}
	
	
	/// <summary>
	/// 刷新音效音量
	/// </summary>
	/// <param name="f_Volume">Volume.</param>	
	public	void	UpdateSoundVolume(float	f_Volume)
	{
		GlobalController.GetThis().UpdateSoundVolume(f_Volume);
	}
	
	/// <summary>
	/// 刷新音乐音量
	/// </summary>
	/// <param name="f_Volume">Volume.</param>
	public	void	UpdateMusicVolume(float	f_Volume)
	{
		GlobalController.GetThis().UpdateMusicVolume(f_Volume);
	}

    private IEnumerator InitMorpherData()
   {
        // The Android path fetches each file through WWW and waits for it before the next; the
        // other path reads each file at once with File.ReadAllText.
        if (Application.platform == RuntimePlatform.Android)
        {
            WWW www;
            www = new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/zhangzui.json"));
            yield return www;
            // Slot order follows file order: slots 0 to 4 take the five files in the order listed.
            m_MorDatas[0] = JsonReader.Deserialize<MorpherJsonInfo>(www.text);

            www = new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/jingya.json"));
            yield return www;
            m_MorDatas[1] = JsonReader.Deserialize<MorpherJsonInfo>(www.text);

            www = new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/weixiao.json"));
            yield return www;
            m_MorDatas[2] = JsonReader.Deserialize<MorpherJsonInfo>(www.text);

            www = new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/siyuyan.json"));
            yield return www;
            m_MorDatas[3] = JsonReader.Deserialize<MorpherJsonInfo>(www.text);

            www = new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/weisuo.json"));
            yield return www;
            m_MorDatas[4] = JsonReader.Deserialize<MorpherJsonInfo>(www.text);
        }
        else
        {
            // An exception from reading or parsing ends the coroutine before the flag below is
            // set, so a later GetMorData starts the load again.
            string str1 = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/zhangzui.json"));
            m_MorDatas[0] = JsonReader.Deserialize<MorpherJsonInfo>(str1);
            string str2 = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/jingya.json"));
            m_MorDatas[1] = JsonReader.Deserialize<MorpherJsonInfo>(str2);
            string str3 = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/weixiao.json"));
            m_MorDatas[2] = JsonReader.Deserialize<MorpherJsonInfo>(str3);
            string str4 = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/siyuyan.json"));
            m_MorDatas[3] = JsonReader.Deserialize<MorpherJsonInfo>(str4);
            string str5 = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/weisuo.json"));
            m_MorDatas[4] = JsonReader.Deserialize<MorpherJsonInfo>(str5);
        }

		b_InitMorData = true;
    }

    public MorpherJsonInfo[] GetMorData()
    {
		// Returns the shared array at once; on Android, slots not yet loaded are still null, while
		// elsewhere the load has already finished by the time StartCoroutine returns.
		if (!b_InitMorData)
		{
        	StartCoroutine( InitMorpherData() );
		}
        return m_MorDatas;
    }

	public	void	LoadSingleModeLevel(string level)
	{
        UICamera.ResetEnableCamera();
        // The name is stored before ShowChallenge, which reads it back from GlobalController
        // rather than from its parameter.
        GlobalController.GetThis().SetLoadLevelName(level);
        
        ShowChallenge(level);
    }

    private	void	ShowChallenge(string level)
    {
        UI_Challenge.ShowChallenge(GlobalController.GetThis().GetLoadLevelName(), true);
    }

	/// <summary>
	/// Start and InitGameHall ask for a mission bubble only while this button is active;
	/// ShowMissionTip places the bubble on it.
	/// </summary>
	public GameObject button_Mission;
    
    public void AskForMissionTip()
    {
        // Only sends the request; the state comes back through ShowMissionTip.
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageShowMissionBubble();
    }

    public void ShowMissionTip(int i_MissionState = 1)
    {
        // Transform.Find with a plain name searches direct children only, so only a bubble that
        // sits directly under the button is removed here.
        if (button_Mission.transform.Find("BubbleTaskTips"))
        {
            Destroy(button_Mission.transform.Find("BubbleTaskTips").gameObject);
        }

        string str = string.Empty;
        // State 0 returns after the old bubble is removed, leaving none; states 1 and 2 share a
        // text, and any value outside 0 to 4 still creates a bubble with an empty string.
        switch(i_MissionState)
        {
            case 0:
                return;
            case 1:
                str = "来领取任务吧!";
                break;
            case 2:
                str = "来领取任务吧!";
                break;
            case 3:
                str = "你还有新的挑战未完成哦!";
                break;
            case 4:
                str = "成长啦，来领取奖励吧!";
                break;
        }

        GameObject taskTip = Instantiate(Resources.Load("Prefabs/UI/Tips/BubbleTaskTips")) as GameObject;
        
        // Gets the name the check at the top of this method searches for.
        taskTip.name = "BubbleTaskTips";
        taskTip.GetComponent<UI_BublleTaskTips>().Init(button_Mission, str);
    }
}
