/*
 * Runs the timed coin-collecting single-player mode on top of GameLogic_Single. Init_ThisMode
 * records tutorial progress, spawns the starting props and a wing prop, and shows the first
 * announcement. GamePlaying then runs each frame: it rotates hints, counts down the inherited
 * timer, ages props and, on a second visit, schedules the setting-button arrow. Picking up a coin
 * through PlayerGetProps adds one point to i_CurIntegral, and when time runs out GameWin sends
 * that score to the server and disables control.
 */
using UnityEngine;
using System.Collections;

public	class GameLogic_CollectCoins : GameLogic_Single
{
	/// <summary>
	/// Coins collected this round, one point per coin, sent as the score in GameWin.
	/// </summary>
	int						i_CurIntegral;
	float					f_CurShowTime;
	float					f_ChangeTime = 15f;
	string 					str1 = "尽情的采集金币吧";
	string 					str2 = "在规定时间内采集越多的金币积分越高";
	string 					str3 = "主要不要碰到干扰道具";
	GameObject				go_SettingTips;
	/// <summary>
	/// Set by Init_ThisMode only on the second entry, and consumed once by GamePlaying to schedule
	/// the arrow tips.
	/// </summary>
	bool					b_SecondIn;
	
	public	override	void	Init_ThisMode()
	{
		//检查新手进入状态
		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
		{
			// On the first entry the flag is only marked and saved; the second entry (first flag
			// set, second not) arms b_SecondIn; later entries change nothing.
			if(!GlobalController.GetThis().m_TechingInfo.b_CollectCoinFristIn)
			{
				GlobalController.GetThis().m_TechingInfo.b_CollectCoinFristIn = true;
				GlobalController.GetThis().SaveTechingInfo();
			}
			else if(GlobalController.GetThis().m_TechingInfo.b_CollectCoinFristIn && !GlobalController.GetThis().m_TechingInfo.b_CollectCoinSecondIn)
			{
				b_SecondIn = true;
				GlobalController.GetThis().m_TechingInfo.b_CollectCoinSecondIn = true;
				GlobalController.GetThis().SaveTechingInfo();
			}
		}
		
		InitPropOrder();
		for(int i = 0 ; i < m_PropSetting.i_MaxPropNum ; i ++)
		{
			InstantiateAnProp();
		}
		AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Wing,4.5f,0f,-7.6f);
		SingleModeManager.GetThis().m_UI.Show_Announcement(str1);
		
	}
	//	玩家进行游戏失败
	public	override	void	GameLost()
	{
		base.GameLost();
	}
	//	玩家进行游戏中
	public	override	void	GamePlaying()
	{
		ShowTips();
		//	游戏开局计时开始
		if(f_GameTotalTime != 0)
		{
			//	进行游戏胜利/失败的判断
			f_GameLeftTime -= Time.deltaTime;
			// This runs only when f_GameTotalTime is nonzero; dropping below zero ends the round
			// as a win, which submits the score.
			if(f_GameLeftTime < 0f)
			{
				GameWin();
			}
			
			//	1秒刷新一次游戏剩余时间
			f_AddTimeToOneSecond += Time.deltaTime;
			// Updates the shown seconds about once per second; resetting to zero drops the
			// overshoot, and the cast truncates, e.g. 14.7 shows 14.
			if(f_AddTimeToOneSecond > 1)
			{
				if(SingleModeManager.GetThis().UIController && (f_GameLeftTime > 0))
				{
					SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft((int)f_GameLeftTime);
				}
				f_AddTimeToOneSecond = 0;
			}
		}
		
		//	道具生成&&销毁
		PropsManaging();
		
		//第二次进来
		if(b_SecondIn)
		{
			// Cleared before scheduling so the Invokes are set up once: arrows at 5 s and 45 s,
			// each removed 5 s after it appears.
			b_SecondIn = false;
			Invoke("ShowSettingTips",5f);
			Invoke("ShowSettingTips",45f);
		}
	}
	
	public override void GameWin()
	{
		m_GameStatus = enum_GameStatus.GameWin;
		
		Debug.Log(System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6)));
		// The level number is parsed from the scene name after its first six characters, e.g. a
		// tail of 3 gives 3; Convert.ToInt32 throws if that tail is not numeric.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEndSingleMode(System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6)),i_CurIntegral,i_BeyondStep,0);	//	完成一局游戏

		UnEnableControl();
		m_Player.DeleteAllFood();
	}
	
	public	override	void	GameWinReturn(SingleLevelFinish info)
	{
		SingleModeManager.GetThis().UIController.transform.parent.gameObject.SetActive(false);
		GameObject gameFinish = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish")) as GameObject;
		//	传入关卡完成信息,玩家表现
		gameFinish.GetComponent<UI_SingleGameFinish>().ShowGameFinishEX(info);
	}
		
	public	override	void		ReachFatPanda(GameObject go_Panda)
	{

	}
	
	public	override	void		PlayerGetProps(int id)
	{
		// Unknown ids are ignored; coins score one point, any other prop hides the prop score
		// display, and the picked prop is deleted in both cases.
		if(hash_Props.ContainsKey(id))
		{
			if(((PropsInfo)hash_Props[id]).go_Prop.GetComponent<CoinController>())
			{
				i_CurIntegral++;
				SingleModeManager.GetThis().m_UI.ShowGetScore(i_CurIntegral,1);		//	播放获得积分的音效

				if(b_OpenFakeRankingSystem)
				{
					CheckFakeRanking(i_CurIntegral);
				}
			}
			else
			{
				SingleModeManager.GetThis().m_UI.HidePropsGetScore();
			}
			DeteleProp(id);
			
		}
		
	}
	
	void	PropsManaging()
	{
		foreach(DictionaryEntry de in hash_Props)
		{
			PropsInfo propsInfo = (PropsInfo)de.Value;
			// Props after an expired one in enumeration order miss this frame's decrement.
			propsInfo.f_DestroyTime -= Time.deltaTime;
			
			if(propsInfo.f_DestroyTime < 0)
			{
				DeteleProp((int)de.Key);
				// Leaving the loop right after the deletion means at most one expired prop goes
				// per frame; others follow on later frames.
				break;
			}
		}
	}
	
	void ShowTips()
	{
		f_CurShowTime += Time.deltaTime;
		
		if(f_CurShowTime > f_ChangeTime)
		{
			f_CurShowTime = 0;
			// Integer Random.Range excludes the upper bound, so i is 1 or 2 and str2 or str3 is
			// shown.
			int i = Random.Range(1,3);
			
			switch(i)
			{
			case 0:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str1);
				break;
			case 1:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str2);
				break;
			case 2:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str3);
				break;
			}
		}
		
	}
	
	/// <summary>
	/// 显示设置按钮的箭头提示
	/// </summary>
	private	void ShowSettingTips()
	{
		// go_SettingTips holds only the latest arrow; the 5 s and 45 s arrows do not overlap
		// because each is destroyed 5 s after it appears.
		go_SettingTips= Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_ArrowPointAtSettingButton")) as GameObject;
		go_SettingTips.transform.parent = SingleModeManager.GetThis().m_UI.m_Anchor.transform;
		go_SettingTips.transform.localPosition = Vector3.zero;
		go_SettingTips.transform.localScale = Vector3.one;
		Invoke("DestorySettingTips",5f);
	}
	/// <summary>
	/// 提示箭头至消失
	/// </summary>
	private	void DestorySettingTips()
	{
		Destroy(go_SettingTips);
	}
}
