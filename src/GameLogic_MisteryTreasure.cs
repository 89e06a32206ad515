/*
 * Runs a treasure single-player mode that ends through GameWin when time runs out, when the player
 * carries no food, or when the player falls below y = -0.1. GameWin disables control and destroys
 * the player object. Picking up a treasure prop sends a server update and the prop respawns after
 * a delay; other props are deleted. GameWinReturn turns the counts in i_Rewards, which are cleared
 * at start, into the lines shown on the finish screen.
 */
using UnityEngine;
using System.Collections;

public class GameLogic_MisteryTreasure : GameLogic_Single {
	
	private string str1 = "神秘宝箱神秘大奖!";
	
	public int[] i_Rewards = new int[7];
	
	public override void Init_ThisMode()
	{
		InitPropOrder();
		for(int i=0;i<m_PropSetting.i_MaxPropNum;i++)
		{
			InstantiateAnProp();
		}
		
		//提示信息
		SingleModeManager.GetThis().m_UI.Show_Announcement(str1);
		
		//奖励表归零
		for(int i=0; i<i_Rewards.Length; i++)
		{
			i_Rewards[i] = 0;
		}
	}
	
	public override void GameLost()
	{
		base.GameLost();
	}
	
	public override void GamePlaying()
	{
		if(f_GameTotalTime != 0)
        {
            f_GameLeftTime -= Time.deltaTime;
            
            if(f_GameLeftTime < 0)
            {
				GameWin();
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
		
		if(m_Player.m_FoodsList.Count == 0 || m_Player.transform.position.y < -0.1f)
		{
			GameWin();
		}
		
		PropsManaging();
	}
	
	public override void GameWin()
	{
		m_GameStatus = enum_GameStatus.GameWin;
		
		// The level number comes from the level name after its first six characters, and the score
		// sent in this mode is always 0.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEndSingleMode(System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6)), 0, 0, 0);
		
		UnEnableControl();
		
		Destroy(m_Player.gameObject);
	}
	
	public override void GameWinReturn(SingleLevelFinish info)
	{
		//不显示关卡界面
		SingleModeManager.GetThis().UIController.transform.parent.gameObject.SetActive(false);
		
		// Slots 1 to 6 of i_Rewards each add one line when nonzero, in slot order, and slot 0 is
		// not read here. Slot 1 is multiplied by 100 and slot 2 by 10, so a count of 3 in slot 1
		// shows 300.
		ArrayList list_Temp = new ArrayList();
		
		if(i_Rewards[1] > 0)
		{
			list_Temp.Add("获得了"+100*i_Rewards[1]+"经验");
		}
		
		if(i_Rewards[2] > 0)
		{
			list_Temp.Add("获得了"+10*i_Rewards[2]+"金币");
		}
		
		if(i_Rewards[3] > 0)
		{
			list_Temp.Add("获得了"+i_Rewards[3]+"熊猫币");
		}
		
		if(i_Rewards[4] > 0)
		{	
			list_Temp.Add("获得了"+i_Rewards[4]+"个喇叭");
		}
		
		if(i_Rewards[5] > 0)
		{
			list_Temp.Add("获得了"+i_Rewards[5]+"张经验加成卡");
		}
		
		if(i_Rewards[6] > 0)
		{
			list_Temp.Add("获得了"+i_Rewards[6]+"张金钱加成卡");
		}
		
		string[] str = new string[list_Temp.Count];
		
		for(int i=0;i<str.Length;i++)
		{
			str[i] = list_Temp[i] as string;
		}
		
		GameObject go_GameFinish = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish") as GameObject) as GameObject;
		go_GameFinish.GetComponent<UI_SingleGameFinish>().ShowGameFinishLastPart(info.exp,info.jb,0,0,4,str); //用4好处理
	}
	
	
	public override void ReachFatPanda(GameObject go_Panda)
	{
	
	}
			
	public override void PlayerGetProps(int id)
	{		
		if(hash_Props.ContainsKey(id))
		{
			// Treasure props leave the table directly instead of through DeteleProp, and
			// InstantiateAnProp is invoked by name after f_RandomMissingTime to replace them. An
			// id not in the table is ignored.
			if(((PropsInfo)hash_Props[id]).go_Prop.GetComponent<Treasure>())
			{
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUpdateTreasureNum(0, 0, 0);
				
				hash_Props.Remove(id);
				Invoke("InstantiateAnProp", m_PropSetting.f_RandomMissingTime);
			}
			else
			{
				DeteleProp(id);
			}
		}
	}
	
	void SendMessageToGetTresure()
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
}
