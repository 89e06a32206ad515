/*
 * Runs a single-player mode whose countdown and prop spawning stay idle until ReInitPropsSystem is
 * called with a duration. From then on, GamePlaying expires props and counts down. On timeout it
 * calls GameWin and, if a Guide_Level94 component is on the same object, tells it to stop adding
 * score automatically. Score comes from IfCanGetThisProp, which accepts every prop and adds its
 * food score through AddIntegral.
 */
using UnityEngine;
using System.Collections;

public class GameLogic_DieDieLe : GameLogic_Single {

	[HideInInspector]
    public int i_CurIntegral; //当前奖励积分
	
	public override void Init_ThisMode()
	{
		
	}
	
	//开始游戏道具时间
	private bool b_BeginPropsSystem = false;
	
	/// <summary>
	/// Sets both total and remaining time to totalTime, shows the timer widgets and spawns
	/// i_MaxPropNum props before enabling PropsManaging, so props expire only after this call.
	/// </summary>
	public void ReInitPropsSystem(float totalTime)
	{
		f_GameTotalTime = totalTime;
        f_GameLeftTime = totalTime;
		
		//UI 显示读秒的时间
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft((int)f_GameLeftTime);
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_TimeLeft.SetActive(true);
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_TimeLeftBg.SetActive(true);
		
		InitPropOrder();
		for(int i=0;i<m_PropSetting.i_MaxPropNum;i++)
		{
			InstantiateAnProp();
		}
		
		b_BeginPropsSystem = true;
	}
	
	public override void GamePlaying()
	{
		if(b_BeginPropsSystem)
			PropsManaging();
		
		if(f_GameTotalTime != 0)
        {
            f_GameLeftTime -= Time.deltaTime;
            
            if(f_GameLeftTime < 0)
            {
                GameWin();
				
				//接住过山车英伦消除下一波加分
				if(this.gameObject.GetComponent<Guide_Level94>())
				{
					this.gameObject.GetComponent<Guide_Level94>().SetNotAutoAddIntegral();
				}
            }
			
			f_AddTimeToOneSecond += Time.deltaTime;
			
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
	}
	
	public override bool IfCanGetThisProp(int id, GameObject go = null)
	{
		// Always returns true, so every prop can be taken. The popup shows the raw food score, but
		// AddIntegral adds only positive amounts, so a zero or negative score is displayed and not
		// counted.
		Debug.Log(SingleModeManager.GetFoodScore(id));
		
		SingleModeManager.GetThis().m_UI.ShowGetScore(SingleModeManager.GetFoodScore(id), 10);
		
		AddIntegral(SingleModeManager.GetFoodScore(id));
		
		return true;
	}
	
	
	public override void PlayerGetProps(int id)
	{
	}
	
	
	void PropsManaging()
	{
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
	
	//UI相关
	
	//添加积分
	void AddIntegral(int i)
	{
		if(i > 0)
		{
			i_CurIntegral += i;
			
			//刷新积分
			SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().ShowGetScore(i_CurIntegral, i);
		}
	}
}
