/*
 * Runs a single-player round where the player must carry a burger stack to a goal. Every 5 seconds
 * the player's position is copied to the scene's birth point, so a loss restarts the player from
 * the last recorded spot after one second. Losing all burgers or falling below y = -0.1 loses,
 * unless the goal was already reached. Reaching the goal sends the burgers to it and wins after a
 * short delay, and running out of time also wins. A random tip is shown every 15 seconds.
 */
using System;
using UnityEngine;

public class GameLogic_ProtectFood : GameLogic_Single 
{				
	private const float f_RecordPositionTime = 5f;
	private float f_CurRecordTime ;
	
	private bool b_ReachFatPanda = false;
	
	private float f_CurShowTime;	
	private float f_ChangeTime = 15f;	
	
	#region tips
	
	string str1 = "持有汉堡前提下最短时间到达终点";//温馨提示：
	string str2 = "继续努力，放慢速度会更容易点";
	string str3 = "保持平稳，少量汉堡掉落不用太担心。";
	string str4 = "汉堡一旦全部掉落原地重新开始。";

	#endregion
	
	public GameLogic_ProtectFood () 
	{
	}
	
	public override void Init_ThisMode ()
	{
		SingleModeManager.GetThis().m_UI.Show_Announcement(str1);
	}
	
	public override void GamePlaying ()
	{
		ShowTips();
		
		f_CurRecordTime += Time.deltaTime;
		
	    if(f_CurRecordTime > f_RecordPositionTime)
	    {
	    	// Looked up by scene path on every checkpoint.
	    	GameObject.Find("/ScenePropsObjects/PlayerBirthPoint").transform.position = m_Player.transform.position;
	    	f_CurRecordTime = 0f;
	    }
		
	    if(f_GameTotalTime != 0f)
	    {
	    	f_GameLeftTime -= Time.deltaTime;
			
			if(f_GameLeftTime < 0)
			{
				m_GameStatus = enum_GameStatus.GameWin;
				GameWin();
				return;
			}
			
			f_AddTimeToOneSecond += Time.deltaTime;
			
			if(f_AddTimeToOneSecond > 1f)
			{
				if(SingleModeManager.GetThis().UIController && f_GameLeftTime>0)
				{
					SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft((int)f_GameLeftTime);
				}
				
				f_AddTimeToOneSecond = 0f;
			}
		}
		
		// ReachFatPanda empties the food list on purpose, so without b_ReachFatPanda the next
		// frame would report a loss.
		if(m_Player.m_FoodsList.Count == 0 || m_Player.transform.position.y < -0.1f)
	    {			
			if(!b_ReachFatPanda)
			{
				m_Player.Lose();	
				
				m_GameStatus = enum_GameStatus.GameFail;
			}
	    }
	}
	
	public override void GameWin ()
	{
		// Reads the level number from the level name starting at its seventh character;
		// Convert.ToInt32 throws if that remainder is not numeric.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEndSingleMode( Convert.ToInt32( SingleModeManager.GetThis().s_LoadLevelName.Substring(6) ) , 0 ,  (int)f_GameLeftTime , 0);
		UnEnableControl();
		m_Player.DeleteAllFood();
	}
	
	public override void GameLost ()
	{
		b_ActionGameLost = true;
	    UnEnableControl();
	    if(SingleModeManager.GetThis().m_UI.m_DangerAlert.activeSelf)
        {
	        SingleModeManager.GetThis().m_UI.m_DangerAlert.SetActive(false);
	    }
        // Restart waits one second after controls are disabled.
        Invoke("RestartFromCurPosition",1);
	}
	
	void RestartFromCurPosition()
	{
		UnityEngine.Object.Destroy(m_Player.gameObject);
		
		SingleModeManager.GetThis().m_UI.Show_Announcement(str2);
		
		// Gives the restarted player four seconds to get ready before LogicBegin.
		f_GameGetReadyTime = 4f;
		
		LogicBegin();
		
		Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = true ;
		
		m_Player.rigidbody.velocity = Vector3.zero;
	}
	
	public override void GameWinReturn (SingleLevelFinish info) 
	{		
		SingleModeManager.GetThis().UIController.transform.parent.gameObject.SetActive(false);
	
		GameObject go = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish")) as GameObject;
		
		go.GetComponent<UI_SingleGameFinish>().ShowGameFinishEX(info);
	}
	
	public override void ReachFatPanda (GameObject go_Panda)
	{
		b_ReachFatPanda = true;
		
		m_Player.b_PlayerControl = false;
		
		m_Player.rigidbody.velocity = Vector3.zero;
		
		// The count is captured first because the loop shrinks the list.
		int i = m_Player.m_FoodsList.Count; 
		
		for(int j = 0 ; j < i ; j ++)
		{
			Transform trans = (Transform)m_Player.m_FoodsList[m_Player.m_FoodsList.Count-1];
			m_Player.m_FoodsList.RemoveAt(m_Player.m_FoodsList.Count-1);	
			
			trans.parent = null;
			
			trans.gameObject.AddComponent<TransObjectController>();
			trans.GetComponent<TransObjectController>().SetTarget(go_Panda);
		}
		
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Effect/E_Fluctuating"));
		go.transform.position = m_Player.transform.position + new Vector3(0,1,0);
		Destroy(go,1f);
		
		m_Player.m_Animation.play("throw",WrapMode.Loop);
		m_Player.m_Animation.AnimationPlaySpeed(1f);
		
		Invoke("DelayWin",0.8f);
	}
	
	/// <summary>
	/// Marks the win at once, so GamePlaying's loss check no longer matters, then calls GameWin 1.5
	/// seconds later.
	/// </summary>
	private void DelayWin()
	{
		m_GameStatus = enum_GameStatus.GameWin;
		
		Invoke("GameWin",1.5f);
		
		m_Player.m_DishFood.transform.parent.renderer.enabled = false;
	}

	private void ShowTips()
	{
		f_CurShowTime += Time.deltaTime;
		
		if(f_CurShowTime > f_ChangeTime)
		{
			f_CurShowTime = 0f;
			
			// The upper bound of the integer Range is exclusive, so only 0 or 1 come back.
			int num = UnityEngine.Random.Range(0,2);
			
			switch(num)
			{
			case 0:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str3);	
				break;
			case 1 :
				SingleModeManager.GetThis().m_UI.Show_Announcement(str4);	
				break;
			default:
				break;
			}
		}
	}
}
