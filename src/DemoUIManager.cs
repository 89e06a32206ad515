/*
 * Runs the in-game HUD of a single-player round: countdown, time left, announcements, score
 * count-up, win and lose panels, and ranking notices. Update advances four independent timers:
 * announcement hide, prop-alert hide, score count-up and a scale pulse of the score label.
 * ShowGetScore records a start and target score and uses Invoke to start the count-up one second
 * later. ShowGameWinInfo rates stars with GetGameRate, reveals them with name-based Invoke calls
 * and rewrites the player's level save file. Pause, resume and the settings panel all pass through
 * SingleModeManager's game logic.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

// 只能火车竞赛版本（DEMOUiManager）
public class DemoUIManager : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of the score count-up.
    /// </summary>
    private float f_TotalIncreasingTime = 1;
    /// <summary>
    /// Peak multiplier of the score label's scale during a pulse.
    /// </summary>
    private float f_TargetScale = 1.6f;

    /// <summary>
    /// Full pulse length in seconds: half growing to f_TargetScale, half shrinking back.
    /// </summary>
    private float f_TotalBeatingTime = 0.15f;

    [HideInInspector]
    public bool b_ShowPropsInfo = true;

    //用于游戏界面的GameObject
    public GameObject m_Camera;		//每个管理类必须自带gameObject m_Camera;
    public GameObject m_Anchor;
    public GameObject m_BuffGrid;
    public GameObject m_ShowSettingButton;
    public GameObject m_GameWinInfo;
    public GameObject m_GameLoseInfo;
    public GameObject[] m_StarArray;
    public AudioClip[] m_StaraudioClip;

    public GameObject[] m_Timer;
    public GameObject m_TimeLeft;
    public GameObject m_TimeLeftBg;
    public GameObject m_GameWinTime;
    public GameObject m_GameWinExp;
    public GameObject m_GameWinIntegral;
    public GameObject m_WinInfoBg;
    public GameObject m_FailTime;
    //UI界面需要显示的游戏进度代替剩余时间
    //------New 20130902---------

    public string[] s_GameBackgrounds;
    //-------Update---------
    public GameObject panel_GamePrepare;
    //test Parmaters
    public GameObject m_DangerAlert;
    //test Parmaters-end

    //公告点点点
    private const float f_AnnounceTime = 10;		//公告播放时间
    public GameObject m_AnnouncementPanel;
    public GameObject m_AnnouncementText;
    private float f_CurAnnounceTime = 0;
    private bool b_Announce = false;
    //公告3
    public GameObject m_AnnouncementPanel3;
    //汉堡属性等（显示玩家获取各种问号和汉堡后获取的属性数值等信息）
    private const float f_PropAlertTime = 2;	//属性信息显示时间
    public GameObject m_PropAlertPanel;
    public GameObject m_PropAlertText;
    private float f_CurPropAlertTime = 0;
    private bool b_PropAlert = false;

    public GameObject m_HambugryScore;
    public GameObject m_strickRight;

    public GameObject go_ConfrimQuit;

    public GameObject panel_PlayerScore;
    public GameObject m_MyScore;
    private bool b_ShowIncreasing = false;
    /// <summary>
    /// Despite the f_ prefix, these are integer scores: the label value when ShowGetScore is called
    /// and the new total it passed.
    /// </summary>
    private int f_OriScore;
    private int f_TargetScore;
    private float f_CurIncreasingTime = 0;

    public GameObject go_BeatingEffect;
    private bool b_HeartBeating = false;
    private float f_CurBeatingTime = 0;

    /// <summary>
    /// Captured in Start so every pulse scales relative to the label's designer-set scale rather
    /// than compounding.
    /// </summary>
    private Vector3 vec3_OriMyScoreScale = new Vector3();

    //-----------------------------
    public void Start()
    {
        // Head icon sprite names are suffixed with the animal's headImageId plus one, so id 0 uses
        // suffix 1.
        m_headSprite.spriteName = ImageName.ImageName_HeadIcon + (cls_PlayerData.GetPlayerData().GetMyAnimal().headImageId + 1);

        vec3_OriMyScoreScale = m_MyScore.transform.localScale;

        //---------------
        m_Anchor.SetActive(true);
        m_ShowSettingButton.SetActive(false);
        m_GameWinInfo.SetActive(false);
        m_GameLoseInfo.SetActive(false);
        m_Timer[0].SetActive(false);
        m_Timer[1].SetActive(false);
        m_Timer[2].SetActive(false);

        //Hamburg score
        m_HambugryScore.SetActive(false);
        //False Shoud Be Active-new Players Score GUI

        panel_TreasureState.SetActive(false);

        panel_PlayerScore.SetActive(false);

        //Score
        m_TimeLeft.SetActive(false);
        m_TimeLeftBg.SetActive(false);
        // The count-up parses this label with Convert.ToInt32, so it must always hold an integer
        // string.
        m_MyScore.GetComponent<UILabel>().text = "0";

        go_RankingBeyond.SetActive(false);
    }

    #region UPDATE
    private void Update()
    {
        //公告
        if (b_Announce == true)
        {
            // Calling Show_Announcement again resets this counter, so the panel stays up for 10 s
            // after the latest message.
            f_CurAnnounceTime += Time.deltaTime;
            if (f_AnnounceTime <= f_CurAnnounceTime)
            {
                b_Announce = false;
                f_CurAnnounceTime = 0;
                m_AnnouncementPanel.SetActive(false);
            }
        }
        //汉堡属性等
        if (b_PropAlert == true)
        {
            f_CurPropAlertTime += Time.deltaTime;
            if (f_CurPropAlertTime >= f_PropAlertTime)
            {
                b_PropAlert = false;
                f_CurPropAlertTime = 0;
                // The "+N" score popup text is cleared together with the prop alert.
                m_HambugryScore.GetComponent<UILabel>().text = string.Empty;
                m_PropAlertPanel.SetActive(false);
            }
        }
        //分数
        if (b_ShowIncreasing)
        {
            f_CurIncreasingTime += Time.deltaTime;

            // The label's value from the previous frame is read first so a change can be detected.
            int i_tmp = System.Convert.ToInt32(m_MyScore.GetComponent<UILabel>().text);
            // Worked example: from 20 to 30 over 1 s, at 0.5 s the label shows 20 + ToInt32(5.0) =
            // 25.
            m_MyScore.GetComponent<UILabel>().text = Lerp(f_OriScore, f_TargetScore, f_CurIncreasingTime, f_TotalIncreasingTime).ToString();
			
			// The pulse restarts every frame the shown number changes. f_CurBeatingTime is not
			// reset, so a running pulse simply continues.
			if (i_tmp != Lerp (f_OriScore, f_TargetScore, f_CurIncreasingTime, f_TotalIncreasingTime)) {
				if (!go_BeatingEffect.activeSelf) {
					go_BeatingEffect.SetActive (true);
				}
				b_HeartBeating = true;
			}

			// Once past the duration, Lerp has already returned the exact target, so the label
			// ends on f_TargetScore.
			if (f_CurIncreasingTime > f_TotalIncreasingTime) {
				f_CurIncreasingTime = 0f;
				go_BeatingEffect.SetActive (false);
				b_ShowIncreasing = false;
			}
		}
        //每次分数有变化，分数Label跳动
        if (b_HeartBeating)
        {
            f_CurBeatingTime += Time.deltaTime;
            if (f_CurBeatingTime < f_TotalBeatingTime / 2)
            {
                // With the defaults, each half lasts 0.075 s. At 0.0375 s the scale factor is 1 +
                // 0.6 × 0.5 = 1.3.
                m_MyScore.transform.localScale = vec3_OriMyScoreScale * Lerp(1, f_TargetScale, f_CurBeatingTime, f_TotalBeatingTime / 2);
            }
            else
            {
                // The second half measures time from the midpoint, bringing the factor from 1.6
                // back to 1.
                m_MyScore.transform.localScale = vec3_OriMyScoreScale * Lerp(f_TargetScale, 1, f_CurBeatingTime - f_TotalBeatingTime / 2, f_TotalBeatingTime / 2);
            }
            if (f_CurBeatingTime > f_TotalBeatingTime)
            {
                f_CurBeatingTime = 0;
                b_HeartBeating = false;
            }
        }
    }
    #endregion

    #region 暂停与继续
    //暂停游戏
	public void GameStop ()
	{
		// GameStop and GameContinue make the same GameStopAndContinue call; the resulting state
		// depends on that method.
		SingleModeManager.GetThis ().GetGameLoginc ().GameStopAndContinue ();

	}

	//继续游戏，按下Continue按键
	public void GameContinue ()
	{
		SingleModeManager.GetThis ().GetGameLoginc ().GameStopAndContinue ();
		Camera.main.GetComponent<CameraSinglePlay> ().b_TouchRotateCam = true;
	}

	public void ShowGameSettingList ()
	{
		// The panel's existence by name decides whether the button opens or closes it. The new
		// instance is renamed "UI_Option" so the next press finds it.
		if (!GameObject.Find ("UI_Option")) {
			// Before the panel is created, camera rotation, game logic and joystick input are
			// suspended.
			Camera.main.GetComponent<CameraSinglePlay> ().b_TouchRotateCam = false;
			SingleModeManager.GetThis ().GetGameLoginc ().GameStopAndContinue ();
			JoyStickController.SetJoyStickEnable (false);

			GameObject optionGO = GameObject.Instantiate (Resources.Load ("Prefabs/Panel_Option")) as GameObject;
			optionGO.name = "UI_Option";
		} else {
			GameObject option = GameObject.Find ("UI_Option");
			option.GetComponent<NetWorkOptionController> ().CloseGameSettingList ();
		}
	}

	public void CloseGameSettingList ()
	{
		// Closing resumes play first, then restores camera input, saves settings, reapplies
		// controls and shows the settings button again.
		GameContinue ();
		UICamera.ResetEnableCamera ();
		GlobalController.SaveSettings ();
		cls_Player.SetController ();
		m_ShowSettingButton.SetActive (true);
	}
	#endregion

	#region 胜利与失败
	//显示游戏失败的界面
	public void ShowGameLoseInfo (int i_UsedTime = 60)
	{
		// Seconds are split into minutes and zero-padded seconds: 75 gives "01:15", 65 gives
		// "01:05".
		int i_MinTime = i_UsedTime / 60;
		int i_SecTime = i_UsedTime % 60;
		string strTime;
		if (i_SecTime > 9) {
			strTime = "0" + i_MinTime + ":" + i_SecTime;
		} else {
			strTime = "0" + i_MinTime + ":0" + i_SecTime;
		}
		m_FailTime.GetComponent<UILabel> ().text = strTime;

		m_ShowSettingButton.SetActive (false);
		m_TimeLeft.SetActive (false);
		m_TimeLeftBg.SetActive (false);
		m_GameLoseInfo.SetActive (true);
	}

	//显示游戏胜利的界面
	//Update 20131016：关卡介绍从图片信息改为文字信息
	public void ShowGameWinInfo (int i_Exp = 0, int i_Integral = 0, float f_UsedTime = 60)
	{
		m_ShowSettingButton.SetActive (false);
		m_TimeLeft.SetActive (false);
		m_TimeLeftBg.SetActive (false);

		m_GameWinInfo.SetActive (true);
		for (int i = 0; i < m_StarArray.Length; i++) {
			m_StarArray [i].SetActive (false);
		}
		// The float time is rounded, not truncated, by Convert.ToInt32, so 59.6 s shows as
		// "01:00".
		int i_MinTime = System.Convert.ToInt32(f_UsedTime) / 60;
		//影响星星评级标准的是秒钟数据，所以要把f_UsedTime 转为Int型，才能正常进行比较。
		int i_Time = System.Convert.ToInt32(f_UsedTime);
		int i_SecTime = i_Time % 60;
		string strTime;
		if (i_SecTime > 9)
		{
			strTime = "0" + i_MinTime + ":" + i_SecTime;
		}
		else
		{
			strTime = "0" + i_MinTime + ":0" + i_SecTime;
		}
		//根据Players最终的得分计算出得到的星星数量
		//遵守新标准的关卡要达星级new StarNum
		//新关卡最高只有三颗星
		int i_StarNum = GetGameRate(0, i_Integral);
		GlobalController.GetThis().StopBGMusic();
		// With no stars the lose music plays at once. With 1 to 3 stars the win music starts after
		// 1, 1.5 or 2 s.
		switch (i_StarNum)
		{
		case 0:
			GlobalController.GetThis().PlayBGMusicOnShot(MUSIC_BG.Background_System_Game_Lose);
			break;
		case 1:
			StartCoroutine(PlayStarAudio(1, 1f));
			break;
		case 2:
			StartCoroutine(PlayStarAudio(1, 1.5f));
			break;
		case 3:
			StartCoroutine(PlayStarAudio(1, 2f));
			break;
		}
		for (int i = 0; i < i_StarNum; i++)
		{
			// Stars appear at 0.5 s intervals by method name, so only ShowStar1 to ShowStar3 exist
			// and at most three stars can be revealed.
			Invoke("ShowStar" + (i + 1), (i + 1) * 0.5f);
		}

		//Recording The Current Game Record for the Player
		//在DemoUIManager中增加覆写玩法等级的功能。
		System.IO.FileInfo fi = new FileInfo(Application.persistentDataPath + FileData.FileData_玩家关卡存档);
		if (fi.Exists)
		{
			string sLoaded = File.ReadAllText(Application.persistentDataPath + FileData.FileData_玩家关卡存档);
			cls_PlayerLevelInfo[] levelList = JsonFx.Json.JsonReader.Deserialize<cls_PlayerLevelInfo[]>(sLoaded);

			string proLevelName = SingleModeManager.GetThis().s_LoadLevelName;
			// The save index comes from the text after the first six characters of the level name:
			// "Level_4" yields 4, which becomes index 3.
			int i_GameLevel = System.Convert.ToInt32(proLevelName.Substring((6))) - 1;
			//游戏新手指引的状态更改
			SetNewGuideDone(i_GameLevel);
			//更改玩法等级
			levelList[i_GameLevel].i_Status = 2;

			// A stored best time below 0.01 counts as unset. The star count is saved only together
			// with a new best time.
			if (levelList[i_GameLevel].i_BestTime > f_UsedTime || levelList[i_GameLevel].i_BestTime < 0.01f)
			{
				levelList[i_GameLevel].i_BestTime = f_UsedTime;
				m_GameWinTime.GetComponent<UILabel>().text = strTime;
				levelList[i_GameLevel].i_StarNum = i_StarNum;
			}
			else
			{
				m_GameWinTime.GetComponent<UILabel>().text = strTime;
			}

			//更改下一玩法等级的状态
			if (i_GameLevel < 9 && levelList[i_GameLevel + 1].i_Status == 0)
			{
				levelList[i_GameLevel + 1].i_Status = 1;
			}
			//保存玩法等级
			string str = JsonFx.Json.JsonWriter.Serialize(levelList);
			File.WriteAllText(Application.persistentDataPath + FileData.FileData_玩家关卡存档, str);
		}
		else
		{
			Debug.Log("No Player Level Info File !");
		}
	}

	private int GetGameRate(int i_GameLevel, int i_Score)
	{
		int i_StarNum = 0;
		//Update 2012/10/17:根据金币值判断玩家获得几颗星条件有表格数据确定
		Base_Vector3[] scoreAboves = SingleModeManager.GetThis().GetSetting().vec3_ScoreAboves;
		// Thresholds run from x (three stars) down to z (one star). With x=300, y=200 and z=100, a
		// score of 250 earns two stars and 99 earns none.
		if (i_Score >= scoreAboves[i_GameLevel].x)
		{
			i_StarNum = 3;
		}
		else if (i_Score >= scoreAboves[i_GameLevel].y && i_Score < scoreAboves[i_GameLevel].x)
		{
			i_StarNum = 2;
		}
		else if (i_Score < scoreAboves[i_GameLevel].y && i_Score >= scoreAboves[i_GameLevel].z)
		{
			i_StarNum = 1;
		}
		else
		{
			i_StarNum = 0;
		}
		return i_StarNum;
	}

	//---------NEW 2013-11-26--------
	private void ShowStar1()
	{
		m_StarArray[0].SetActive(true);
		// Each star plays its own clip through the component's AudioSource as it appears.
		audio.clip = m_StaraudioClip[0];
		audio.Play();

	}
	private void ShowStar2()
	{
		m_StarArray[1].SetActive(true);
		audio.clip = m_StaraudioClip[1];
		audio.Play();
	}
	private void ShowStar3()
	{
		m_StarArray[2].SetActive(true);
		audio.clip = m_StaraudioClip[2];
		audio.Play();
	}

	/// <summary>
	/// Every delay plays the same win music, and the caller always passes starNum 1, so only the
	/// delay differs.
	/// </summary>
	IEnumerator PlayStarAudio(int starNum, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		switch (starNum)
		{
		case 1:
			GlobalController.GetThis().PlayBGMusicOnShot(MUSIC_BG.Background_System_Game_Win);
			break;
		case 2:
			GlobalController.GetThis().PlayBGMusicOnShot(MUSIC_BG.Background_System_Game_Win);
			break;
		case 3:
			GlobalController.GetThis().PlayBGMusicOnShot(MUSIC_BG.Background_System_Game_Win);
			break;
		}
	}
	#endregion

	#region 公告获物
	public void Showm_Announcement3(string content)
	{
		// Unlike Show_Announcement, this panel is not hidden by Update.
		if (content != string.Empty)
		{
			m_AnnouncementPanel3.SetActive(true);
			m_AnnouncementPanel3.GetComponent<UI_Show_Announcement3>().SetString(content);
		}
	}
	#endregion

	#region 倒计时
	public void ShowCountDown()
	{
		GlobalController.GetThis().PlayUICommonSoundCountDown();
		// Timer slots count down as index 2, then 1, then 0, then 3 ("GO"), and are all hidden at
		// 4 s.
		ShowCountDownNumber3();
		Invoke("ShowCountDownNumber2", 1f);
		Invoke("ShowCountDownNumber1", 2f);
		Invoke("ShowCountDownGO", 3f);
		Invoke("CloseCountDown", 4f);

		StarLevelManager starLevelManager;
		// Levels 3 to 10 get a hint announcement and a StarLevelManager for their game type. Any
		// other level reuses the existing manager and hides it.
		switch (GlobalController.GetThis().GetLoadLevelName())
		{
		case "Level_3":
			Showm_Announcement3("叠加4个相同颜色的汉堡，将另一颜色汉堡变为宝箱，抢宝箱吧！");
			starLevelManager = StarLevelManager.IntialStarLevelManger(enum_GameName.神秘宝箱);
			break;
		case "Level_4":
			Showm_Announcement3("在有限的时间内无限的吃金币");
			starLevelManager = StarLevelManager.IntialStarLevelManger(enum_GameName.吃金币);
			break;
		case "Level_5":
			Showm_Announcement3("拾取地上的汉堡并叠加起来");
			starLevelManager = StarLevelManager.IntialStarLevelManger(enum_GameName.花式叠汉堡);
			break;
		case "Level_6":
			Showm_Announcement3("把三个油漆桶推到指定光圈中");
			starLevelManager = StarLevelManager.IntialStarLevelManger(enum_GameName.推油漆桶);
			break;
		case "Level_7":
			Showm_Announcement3("叠加和你手上相同形状的汉堡");
			starLevelManager = StarLevelManager.IntialStarLevelManger(enum_GameName.叠汉堡);
			break;
		case "Level_8":
			Showm_Announcement3("来回多次搬运汉堡到到熊猫处");
			starLevelManager = StarLevelManager.IntialStarLevelManger(enum_GameName.搬运汉堡);
			break;
		case "Level_9":
			Showm_Announcement3("保持手中汉堡平衡坚持走到终点");
			starLevelManager = StarLevelManager.IntialStarLevelManger(enum_GameName.护送汉堡);
			break;
		case "Level_10":
			Showm_Announcement3("拾取地上的汉堡并送回到熊猫处");
			starLevelManager = StarLevelManager.IntialStarLevelManger(enum_GameName.搬运汉堡);
			break;
		default:
			starLevelManager = StarLevelManager.GetStarLevelManager();
			starLevelManager.gameObject.SetActive(false);
			break;
		}
		// Whichever manager was chosen is reparented under the HUD anchor with position and scale
		// reset, so it follows the anchor's layout.
		starLevelManager.transform.parent = m_Anchor.transform;
		starLevelManager.transform.localPosition = Vector3.zero;
		starLevelManager.transform.localScale = Vector3.one;
	}

	public void ShowCountDownNumber1()
	{
		m_Timer[0].SetActive(true);
		m_Timer[1].SetActive(false);
		m_Timer[2].SetActive(false);
		m_Timer[3].SetActive(false);
	}

	public void ShowCountDownNumber2()
	{
		m_Timer[0].SetActive(false);
		m_Timer[1].SetActive(true);
		m_Timer[2].SetActive(false);
		m_Timer[3].SetActive(false);
	}

	public void ShowCountDownNumber3()
	{
		m_Timer[0].SetActive(false);
		m_Timer[1].SetActive(false);
		m_Timer[2].SetActive(true);
		m_Timer[3].SetActive(false);
	}

	public void ShowCountDownGO()
	{
		m_Timer[0].SetActive(false);
		m_Timer[1].SetActive(false);
		m_Timer[2].SetActive(false);
		m_Timer[3].SetActive(true);
	}

	public void CloseCountDown()
	{
		m_Timer[0].SetActive(false);
		m_Timer[1].SetActive(false);
		m_Timer[2].SetActive(false);
		m_Timer[3].SetActive(false);
	}
	#endregion

	#region 游戏信息
	public void SetTimeLeft(int i_LeftTime)
	{
		// The label turns red exactly when 15 is passed. Nothing here sets it back, so it stays
		// red for the rest of the round.
		if (i_LeftTime == 15)
		{
			m_TimeLeft.GetComponent<UILabel>().color = Color.red;
		}
		m_TimeLeft.GetComponent<UILabel>().text = i_LeftTime.ToString();
	}

	public void SetTextCoinAndExp(int coin, int exp)
	{
		m_GameWinExp.GetComponent<UILabel>().text = exp.ToString();
		m_GameWinIntegral.GetComponent<UILabel>().text = coin.ToString();
	}

	public void ShowDangerAlert(bool b)
	{
		m_DangerAlert.SetActive(b);
	}

	public void Show_Announcement(string content)
	{
		// An empty string is ignored. Otherwise the text replaces any current one and the 10 s
		// hide timer restarts.
		if (content != string.Empty)
		{
			m_AnnouncementPanel.SetActive(true);
			m_AnnouncementText.GetComponent<UILabel>().text = content;
			f_CurAnnounceTime = 0;
			b_Announce = true;
		}
	}

	public void Show_PropAlert(string content)
	{
		if (content != string.Empty)
		{
			// Update hides this panel 2 s after the latest call.
			m_PropAlertPanel.SetActive(true);
			m_PropAlertText.GetComponent<UILabel>().text = content;
			f_CurPropAlertTime = 0;
			b_PropAlert = true;
		}
	}

	public void Show_Alert(string content)
	{
	}
	#endregion

	//coin Gainning
	public void ShowGetScore(int i, int j = 10)
	{
		//添加计量分数的动画效果
		AddScoreEffectController.ShowAddScoreEffect(transform);

		// The count-up is started through DelayShowScoreChange 1 s later, and the leading score
		// label is updated at 1.5 s.
		Invoke("DelayShowScoreChange", 1f);

		// The start value is whatever the label shows now. A call made mid count-up therefore
		// starts from the partially counted number.
		f_OriScore = System.Convert.ToInt32(m_MyScore.GetComponent<UILabel> ().text);
		f_TargetScore = i;

		m_HambugryScore.SetActive(true);
		// j is only the displayed increment and has no effect on the score values used by the
		// count-up.
		m_HambugryScore.GetComponent<UILabel>().text = "+" + j.ToString();
		Invoke("DelayAddFirstScore", 1.5f);
	}

	public void HidePropsGetScore()
	{
		if (m_HambugryScore.activeSelf)
		{
			m_HambugryScore.SetActive(false);
		}
	}

    #region 排行榜相关

    public GameObject go_RankAdditionRankInfo;
    public UILabel label_FirstScore;
    public UILabel label_FirstName;

    public UISprite m_headSprite;
    /// <summary>
    /// update 20140627 震动后延迟表现
    /// </summary>
    private void DelayAddFirstScore()
	{
		// The leading score label is updated only while it is active.
		if (label_FirstScore.gameObject.activeSelf)
		{
			label_FirstScore.text = f_TargetScore.ToString();
		}
	}

	private void DelayShowScoreChange()
	{
		b_ShowIncreasing = true;
	}

	#endregion

	#region 游戏新手指引
	public void SetNewGuideDone(int level)
	{
		// Only save indices 0, 1 and 10 have tutorial flags. Index 10 is stored in slot 2.
		if (level != 0 && level != 1 && level != 10)
		{
			return;
		}
		if (level == 10)
		{
			level = 2;
		}
		TechingLevelConfiguration techingInfo = GlobalController.GetThis().m_TechingInfo;
		// The flag is written and saved only once; later calls find status 1 and do nothing.
		if (techingInfo.status[level] != 1)
		{
			techingInfo.status[level] = 1;
			//如果是统的那个火车竞赛提示，需要切换技巧
			if (level == 2)
			{
				techingInfo.b_DieDieLeFristIn = true;
			}
			GlobalController.GetThis().SaveTechingInfo();
		}
	}
	#endregion

	#region 相关Button
	public GameObject panel_TreasureState;
	public UILabel label_NormalNum;
	public UILabel label_GoodNum;
	public UILabel label_LegendNum;

	/// <summary>
	/// 用户查看排行榜
	/// </summary>
	public void HidePlayerScorePanel()
	{
		panel_PlayerScore.SetActive(false);
	}
	/// <summary>
	/// 显示宝箱数量获得情况
	/// </summary>
	/// <param name="type"> type : 箱子类型  0 ： normal   1：good     ，2 ：legend  </param>
	public void ShowTreasureNum(int type, int num)
	{
		// Type values other than 0, 1 and 2 change nothing.
		switch (type)
		{
		case 0:
			label_NormalNum.text = num.ToString();
			break;
		case 1:
			label_GoodNum.text = num.ToString();
			break;
		case 2:
			label_LegendNum.text = num.ToString();
			break;
		}
	}

	#endregion

	#region update  20140804  排名提升战报

	public GameObject go_RankingBeyond;     //战报的父类GameObject
	public UILabel label_RankingBeyondShowTextInfo;

	/// <summary>
	/// Show Player Name Who Have Beyond me.
	/// </summary>
	/// <param name="s_Info"> Name of the player who have beyond me. </param>
	public void ShowPlayerBeyondInfo(string s_Info = "")
	{
		// The default empty string shows nothing. A real message plays the panel's animation and
		// hides it 4 s later.
		if (s_Info != string.Empty)
		{
			label_RankingBeyondShowTextInfo.text = s_Info;

			go_RankingBeyond.SetActive(true);
			go_RankingBeyond.animation.Play();

			Invoke("DisactivePlayerBeyondInfo", 4);
		}
	}

	public void DisactivePlayerBeyondInfo()
	{
		go_RankingBeyond.SetActive(false);
	}
	#endregion

	#region Common

    /**
     * 类似平滑滤波
     */ 
    private float Lerp(float from, float to, float cur, float total)
    {
        if (cur > total)
        {
            return to;
        }
        // Progress is linear, and past the total it clamps to the target. For 1 to 1.6 at half the
        // total, the result is 1.3.
        return from + (to - from) * (cur / total);
    }

    private int Lerp(int from, int to, float cur, float total)
    {
        if (cur > total)
        {
            return to;
        }
        // Convert.ToInt32 rounds halves to even, so from 10 to 20 at a quarter of the total, 2.5
        // becomes 2 and the result is 12.
        return from + System.Convert.ToInt32((to - from) * (cur / total));
    }
	#endregion

}
