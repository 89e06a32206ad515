/*
 * Runs a timed single-player mode in which the player gathers food and delivers it to a panda for
 * points. Init_ThisMode shows the opening tip and spawns the first props. GamePlaying then runs
 * each frame: it rotates tips, counts down, checks for a fall and expires props. ReachFatPanda
 * scores and throws away the carried stack, adding to i_CurIntegral, which GameWin reports to the
 * server when time runs out. A lost round restarts one second later through Invoke.
 */
using UnityEngine;
using System.Collections;

public class GameLogic_CollectFoods : GameLogic_Single {
	
	private int i_CurIntegral = 0; //当前奖励积分
	
	//提示信息有关
	
	private float f_CurShowTime = 0; //当前秒数
	private float f_ChangeTime = 15;  //秒换提示一次
	
	private string str1 = "去采集地面的汉堡回到熊猫管理员处";
	private string str2 = "还有时间继续采集更多的汉堡回来";
	private string str3 = "带肉的汉堡积分较高";
	private string str4 = "在规定时间内运送越多的汉堡积分越高";

	public override void Init_ThisMode()
	{
		SingleModeManager.GetThis().m_UI.Show_Announcement(str1);
		
		InitPropOrder();
		for(int i=0;i<m_PropSetting.i_MaxPropNum;i++)
		{
			InstantiateAnProp();
		}
	}
	
	public override void GamePlaying()
	{
		ShowTips();
		
		// A total time of zero turns off the countdown, the win on timeout and the timer display.
		if(f_GameTotalTime != 0)
        {
            f_GameLeftTime -= Time.deltaTime;
            
            if(f_GameLeftTime < 0)
            {
                GameWin();
            }
			
			f_AddTimeToOneSecond += Time.deltaTime;
			
			// The UI timer refreshes roughly once per second. Resetting to zero drops any excess
			// over one second, and the int cast truncates, so 14.7 seconds left shows as 14.
			if(f_AddTimeToOneSecond > 1)
			{
				//UI 进度条
				if(SingleModeManager.GetThis().UIController && f_GameLeftTime > 0)
				{
					SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft((int)f_GameLeftTime);
				}
				
				f_AddTimeToOneSecond = 0;
			}
        }
		
		// Dropping below y = -0.1 counts as falling off, which loses the round.
		if(m_Player.transform.position.y < -0.1f)
		{
			m_Player.Lose();
			m_GameStatus = enum_GameStatus.GameFail;
		}
		
		PropsManaging();
	}
	
	public override void GameWin()
	{
		m_GameStatus = enum_GameStatus.GameWin;
		
		// The level number is parsed from the level name after its first six characters, so those
		// characters must form an integer; the final score is sent with it.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEndSingleMode(System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6)), i_CurIntegral, 0, 0);
		
		m_Player.DeleteAllFood();
		UnEnableControl();
	}
	
	public override void GameWinReturn(SingleLevelFinish info)
	{
		//不显示关卡界面
		SingleModeManager.GetThis().UIController.transform.parent.gameObject.SetActive(false);
		
		GameObject go_GameFinish = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish") as GameObject) as GameObject;
		go_GameFinish.GetComponent<UI_SingleGameFinish>().ShowGameFinishEX(info);
	}
	
	public override void GameLost()
	{	
		b_ActionGameLost = true;
		
		UnEnableControl ();
		
		// RestartFromCurPosition is called by name, so renaming it silently breaks the restart.
		Invoke("RestartFromCurPosition", 1.0f);
	}
	
	void RestartFromCurPosition()
	{
		f_GameGetReadyTime = 4;
		
		Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = true;
		
		LogicBegin ();
	}
	
	public override void ReachFatPanda(GameObject go_Panda)
	{
		//UI关于提示的东西
		SingleModeManager.GetThis().m_UI.Show_Announcement(str2);	
		
		//抛出食物
		int num = m_Player.m_FoodsList.Count;
	
		if(num > 0)
		{			
			GameObject go_DustEffect = Instantiate(Resources.Load("Prefabs/Effect/E_Fluctuating") as GameObject) as GameObject;
			go_DustEffect.transform.position = m_Player.transform.position + new Vector3(0f, 1f, 0f);
			Destroy(go_DustEffect, 1f);
			
			for(int a=0; a<num; a++)
			{
				// Foods are taken from the end of the list and each pass removes one, so Count-1
				// stays valid for all num passes. ID 135 scores 10 and any other ID 20; for
				// example, three foods with one 135 add 50.
				Transform food = m_Player.m_FoodsList[m_Player.m_FoodsList.Count-1] as Transform;
				int fID = food.GetComponent<cls_Food>().i_ID;
				if(fID == 135)
				{
					i_CurIntegral += 10;
				}
				else
				{
					i_CurIntegral += 20;
				}
				
				m_Player.m_FoodsList.RemoveAt(m_Player.m_FoodsList.Count-1);
				food.parent = null;
				food.gameObject.AddComponent<TransObjectController>();
				food.GetComponent<TransObjectController>().SetTarget(go_Panda);
			}
			
			SingleModeManager.GetThis().m_UI.ShowGetScore(i_CurIntegral, 10);
			if(b_OpenFakeRankingSystem) CheckFakeRanking(i_CurIntegral);
			
			// The player is frozen during the one-second throw, and DelayPlayerCanControl hands
			// control back.
			m_Player.b_PlayerControl = false;
			m_Player.rigidbody.velocity = Vector3.zero;
			m_Player.m_Animation.play("throw", WrapMode.Once);
			m_Player.m_Animation.AnimationPlaySpeed(0.8f);
			
			Invoke("DelayPlayerCanControl", 1f);
		}
	}
	
	void DelayPlayerCanControl() { m_Player.b_PlayerControl = true; }
	
	public override void PlayerGetProps(int id)
	{
		DeteleProp(id);
	}
	
	public void PlayerPlayWinAnimation()
	{
		// Turns the model toward the camera by flattening the camera's forward onto the ground
		// plane and reversing it.
		m_Player.m_PlayerModel.transform.forward = new Vector3(-Camera.main.transform.forward.x,0,-Camera.main.transform.forward.z).normalized;
		
		m_Player.m_Animation.play("win", WrapMode.ClampForever);
		m_Player.m_Animation.AnimationPlaySpeed(1.0f);
	}
	
	void PropsManaging()
	{
		// Each prop's lifetime is counted down. The loop stops at the first expiry, so at most one
		// prop is deleted per frame, and entries after it skip that frame's decrement.
		foreach(DictionaryEntry kvp in hash_Props)
		{
			PropsInfo info = kvp.Value as PropsInfo;
			
			info.f_DestroyTime -= Time.deltaTime;
			
			if(info.f_DestroyTime < 0)
			{
				DeteleProp((int)kvp.Key);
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
			// Random.Range with ints excludes the upper bound, giving 0 to 2. Cases 1 and 2 both
			// show str4, so it appears two times in three.
			int ran = Random.Range(0, 3);
			
			switch (ran) {
			case 0:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str3);
				break;
			case 1:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str4);
				break;
			case 2:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str4);
				break;
			}
		}
	}
}
