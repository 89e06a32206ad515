/*
 * Runs a single-player round where the player pushes three oil boxes into target zones. Each
 * ReachFatPanda call counts one box, destroys it after half a second, and either wins at zero or
 * announces how many remain. Timer expiry also ends the round through GameWin, and a random tip is
 * shown every 15 seconds.
 */
using System;
using UnityEngine;

public class GameLogic_PushOilBox : GameLogic_Single
{
	/// <summary>
	/// Starts at the three boxes the opening tip asks for.
	/// </summary>
	private int i_OilBoxLeftCount = 3;
	
	private float f_CurShowTime;	
	private float f_ChangeTime = 15f;	
	
	#region tips
	
	string str1 = "将3个油漆桶推动到光圈中";//温馨提示：
	string str2 = "还有{0}个油漆桶等待你推动";
	string str3 = "提前跑动可以提高推动力量";
	
	#endregion
	
	#region inheritant function
	
	public GameLogic_PushOilBox ()
	{
	}
	
	public override void Init_ThisMode ()
	{
		SingleModeManager.GetThis().m_UI.Show_Announcement(str1);
	}
	
	public override void GameLost ()
	{
		base.GameLost ();
	}
	
	public override void GamePlaying ()
	{
		ShowTips();
		
	    if(f_GameTotalTime != 0f)
	    {
	    	f_GameLeftTime -= Time.deltaTime;
			
			if(f_GameLeftTime < 0)
			{
				// Timeout ends the round as a win, the same as finishing all boxes.
				GameWin();	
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
	}
	
	public override void GameWin ()
	{
		m_GameStatus = enum_GameStatus.GameWin;
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEndSingleMode( Convert.ToInt32( SingleModeManager.GetThis().s_LoadLevelName.Substring(6)) , 0 ,  (int)f_GameLeftTime , 0);
		m_Player.DeleteAllFood();
		UnEnableControl();
	}
	
	public override void GameWinReturn (SingleLevelFinish info)
	{
		SingleModeManager.GetThis().UIController.transform.parent.gameObject.SetActive(false);
	
		GameObject go = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish")) as GameObject;
				
		go.GetComponent<UI_SingleGameFinish>().ShowGameFinishEX(info);
	}
	
	public override void ReachFatPanda (GameObject go_Oid)
	{
		// Each call counts one box, so the same box reported twice counts twice.
		i_OilBoxLeftCount --;		
		
		Destroy(go_Oid,0.5f);
		
		if(i_OilBoxLeftCount == 0)
		{
			GameWin();
		}
		else
		{
			// The count is padded with spaces, so 2 is shown as " 2 ".
			SingleModeManager.GetThis().m_UI.Show_Announcement(string.Format(str2," "+i_OilBoxLeftCount+" "));
		}
	}
	
	#endregion
	
	/// <summary>
	/// Turns the model to face the camera horizontally. Example: camera forward (0, -0.5, 1) gives
	/// model forward (0, 0, -1).
	/// </summary>
	public void PlayerPlayWinAnimation()
	{
		m_Player.m_PlayerModel.transform.forward = new Vector3(-Camera.main.transform.forward.x , 0 , -Camera.main.transform.forward.z).normalized;
		
		m_Player.m_Animation.play("win",WrapMode.Loop);
		m_Player.m_Animation.AnimationPlaySpeed(1f);
	}
	
	private void PropsManaging()
	{

	}

	private void ShowTips()
	{
		f_CurShowTime += Time.deltaTime;
		
		if(f_CurShowTime > f_ChangeTime)
		{
			f_CurShowTime = 0f;
			
			// Range with integer bounds returns 0 or 1 here.
			int num = UnityEngine.Random.Range(0,2);
			
			switch(num)
			{
			case 0:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str3);	
				break;
			case 1 :
				SingleModeManager.GetThis().m_UI.Show_Announcement(string.Format(str2,(" " + i_OilBoxLeftCount + " ")));
				break;
			default:
				break;
			}
		}
	}
}
