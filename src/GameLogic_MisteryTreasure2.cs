/*
 * Runs a single-player round where the player stacks burgers of one food ID and turns the other
 * burgers on the field into timed treasure chests. The first burger picked up onto an empty stack
 * fixes i_CurFoodID, and pickups of any other food ID are removed and refused. GamePlaying refills
 * the field every 15 seconds while refilling is enabled, and moves the top four burgers into a
 * temporary parent once the stack reaches four. Timed callbacks then clear those four one by one;
 * the second callback converts the field and pauses refilling until the chests expire. GameWin
 * reports the three chest counters to the server.
 */
using UnityEngine;
using System.Collections;

public class GameLogic_MisteryTreasure2 : GameLogic_Single 
{				
	//reflash food 
	private const float f_ReflashTime = 15f;//刷新时间
	/// <summary>
	/// Grows by frame time only while b_RefalshFood is true; it is reset after each refill and when
	/// chests appear.
	/// </summary>
	private float f_CurReflashTime;//当前刷新时间
	
	//the cur food id player gain
	private int i_CurFoodID = 0;//当前buff

	/// <summary>
	/// Created anew by each DestoyFoods call under the player's dish, and destroyed by
	/// ClearTwoStackFood2 once list_StackFoods is empty.
	/// </summary>
	private GameObject go_StackFoodsParent;//叠起汉堡后的透明父物体
	private const float f_TresureDisappearanceTime = 7f ;//宝箱消失时间
	/// <summary>
	/// Raised by AddTreasureNum together with the two counters below, and sent to the server by
	/// GameWin.
	/// </summary>
	public int i_NormalTreasureNum;//buff1的个数
	public int i_GoodTreasureNum;//buff2的个数
	public int i_LegendTreasureNum;//buff3的个数

	/// <summary>
	/// False from FreshHamburgToMistery until the delayed InitAllFood sets it back, so no refill
	/// lands while chests are out.
	/// </summary>
	private bool b_RefalshFood;

	/// <summary>
	/// Zeroed in Init_ThisMode; GameWinReturn reads slots 1 to 6.
	/// </summary>
	public int[] i_Rewards = new int[7];

	#region tips
	
	string str2 = "宝箱出现了，离消失还有7秒。";
	string str3 = "叠加4个相同颜色的汉堡，将另一色汉堡变为宝箱，然后疯抢宝箱吧！";
	
	#endregion
	
	public GameLogic_MisteryTreasure2 ()
	{
	}
	
	public override void Init_ThisMode ()
	{
		InitPropOrder();
		
		InitAllFood();
		
		b_RefalshFood = true;
		
		SingleModeManager.GetThis().m_UI.Show_Announcement(str3);
		
		for(int i =0 ;i< i_Rewards.Length ; i++)
		{
			i_Rewards[i] = 0;	
		}
	}
	
	/// <summary>
	/// Tops each of the two food IDs up to half of i_MaxPropNum. Example: with i_MaxPropNum 10, 3
	/// burgers of the first ID and 5 of any other ID, it spawns 2 of the first ID and none of the
	/// second. Any burger whose ID is not i_PropsID[0] counts toward the second kind, and an odd
	/// maximum rounds down, so 7 gives 3 each.
	/// </summary>
	private void InitAllFood()
	{
		b_RefalshFood = true;
		
		int i_Burger = 0,i_Scallion = 0;
		
		
		foreach(DictionaryEntry entry in hash_Props)
		{
			PropsInfo p = (PropsInfo)entry.Value;
			
			if(p.go_Prop.GetComponent<HambugryController>())
			{
				if(p.go_Prop.GetComponent<HambugryController>().foodID == m_PropSetting.i_PropsID[0])
				{
					i_Burger ++;
				}
				else
				{
					i_Scallion ++;
				}
			}
		}
		
		// Skips spawning when a kind already has half or more.
		if(m_PropSetting.i_MaxPropNum/2 - i_Burger > 0)
		{
			for(int i = 0 ; i < m_PropSetting.i_MaxPropNum/2 - i_Burger ; i ++)
			{
				InstantiateAnProp(m_PropSetting.i_PropsID[0]);
			}
		}
		
		if(m_PropSetting.i_MaxPropNum/2 - i_Scallion > 0)
		{
			for(int i = 0 ; i < m_PropSetting.i_MaxPropNum/2 - i_Scallion ; i ++)
			{
				InstantiateAnProp(m_PropSetting.i_PropsID[1]);
			}
		}
	}
	
	public override void GameLost ()
	{
		base.GameLost ();
	}
	
	/// <summary>
	/// Example: once f_CurReflashTime exceeds 15 while refilling is on, the field is topped up and
	/// the timer restarts from zero.
	/// </summary>
	public override void GamePlaying ()
	{
		if(b_RefalshFood)
		{
			f_CurReflashTime += Time.deltaTime ;
			
			if(f_ReflashTime < f_CurReflashTime)
			{
				InitAllFood();
				
				f_CurReflashTime = 0f;
			}
			
		}
		
		// A total time of zero means the round has no countdown.
		if(f_GameTotalTime != 0f)
		{
			f_GameLeftTime -= Time.deltaTime;
		
			if(f_GameLeftTime < 0)
			{
				GameWin();	
			}
			
			// The on-screen seconds refresh only after more than one second has built up, and show
			// the remaining time truncated to an int.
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
		
		// At four or more stacked burgers, the top four are taken off to be cleared.
		if(m_Player.m_FoodsList.Count>=4)
		{
			ReachFoodDone();
		}

		// Falling below y = -0.1 ends the round through GameWin as well.
		if(m_Player.transform.position.y < -0.1f)
		{
			GameWin();	
		}
	}
	
	public override void GameWin ()
	{
		m_GameStatus = enum_GameStatus.GameWin;
		
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUpdateTreasureNum( i_NormalTreasureNum, i_GoodTreasureNum, i_LegendTreasureNum);
		
		UnEnableControl();
		m_Player.DeleteAllFood();
	}
	
	public void TreasureGameFinish(AnimalTreasureBox info)
	{
		Debug.Log("1 : " + info.norN + "   2: " + info.uncN + "  3:" + info.legN);
		
		GameObject go = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish")) as GameObject;
				
		go.GetComponent<UI_SingleGameFinish>().ShowTreasurePart();

		go.GetComponent<UI_SingleGameFinish>().m_TreasureController.InitTreasurePart(info);
	}
		
	/// <summary>
	/// Builds one reward line for each nonzero slot. Slot 1 is scaled by 100 and slot 2 by 10, so
	/// i_Rewards[1] = 2 yields a 200 experience line. The other slots are shown as raw counts.
	/// </summary>
	public override void GameWinReturn (SingleLevelFinish info)
	{
		SingleModeManager.GetThis().UIController.transform.parent.gameObject.SetActive(false);
		
		ArrayList infoList = new ArrayList();

		if(i_Rewards[1] > 0)
		{
			infoList.Add("获得了" + 100 * i_Rewards[1] + "经验");
		}
		
		if(i_Rewards[2] > 0)
		{
			infoList.Add("获得了" + 10*i_Rewards[2] + "金币");
		}
		
		if(i_Rewards[3] > 0)
		{
			infoList.Add("获得了" + i_Rewards[3] + "熊猫币");
		}
		
		if(i_Rewards[4] > 0)
		{
			infoList.Add("获得了" + i_Rewards[4] + "个喇叭");
		}
		
		if(i_Rewards[5] > 0)
		{
			infoList.Add("获得了" + i_Rewards[5] + "张经验加成卡");
		}
		
		if(i_Rewards[6] > 0)
		{
			infoList.Add("获得了" + i_Rewards[6] + "张金钱加成卡");
		}
				
		// The ArrayList is copied into a string array for ShowGameFinishLastPart.
		string[] tempInfo = new string[infoList.Count];
		
		for(int i = 0 ; i < tempInfo.Length; i ++ )
		{
			tempInfo[i] = (string)infoList[i];
		}

		GameObject go = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish")) as GameObject;
		go.GetComponent<UI_SingleGameFinish>().ShowGameFinishLastPart(info.exp , info.jb , 0,0,4 , tempInfo);
	}
	
	public override void ReachFatPanda (GameObject go_Panda)
	{
	}
	
	/// <summary>
	/// A burger whose foodID differs from i_CurFoodID is left in place. A prop without
	/// HambugryController hides the score popup before it is deleted. An id missing from hash_Props
	/// still reaches DeteleProp.
	/// </summary>
	public override void PlayerGetProps (int id)
	{
		if(hash_Props.ContainsKey(id))	
		{
			if(((PropsInfo)hash_Props[id]).go_Prop.GetComponent<HambugryController>())
			{
				if(((PropsInfo)hash_Props[id]).go_Prop.GetComponent<HambugryController>().foodID != i_CurFoodID)
			    {
			    	return;
				}
			}
			else
			{
				SingleModeManager.GetThis().m_UI.HidePropsGetScore();
			}
		}
			
		DeteleProp(id);
	}
	
	/// <summary>
	/// Compares the given id against i_CurFoodID. On a mismatch it deletes the prop through the
	/// HambugryController index on go, so go must be non-null and carry that component in that
	/// case.
	/// </summary>
	public override bool IfCanGetThisProp (int id, GameObject go = null)
	{
		if(m_Player.m_FoodsList.Count == 0)
		{
			i_CurFoodID = id;
		}
		
	    if(i_CurFoodID != id)
	    {
	    	OnlyDeteleProp(go.GetComponent<HambugryController>().i_Index);
	    	
	    	return false;
	    }
	    else
	    {
	    	return true;	
	    }
	}
	
	private void SendMessageToGetTresure ()
	{
		
	}
	

		
	#region destory the same animal food
	
	/// <summary>
	/// Filled top-first by DestoyFoods and emptied from its end, so the lowest of the four taken
	/// burgers is cleared first and the top one last.
	/// </summary>
	private ArrayList list_StackFoods = new ArrayList();
	
	private void ReachFoodDone()
	{
		DestoyFoods(4);
	}
	
	/// <summary>
	/// Moves the top i_Num burgers off the player's list into a new parent. The three timed
	/// callbacks remove 1, 1 and then 2 entries, four in all, at 0.2, 0.55 and 0.9 seconds.
	/// </summary>
	public void DestoyFoods(int i_Num)
	{
		go_StackFoodsParent = new GameObject();
		go_StackFoodsParent.name = "StackFoods";
		go_StackFoodsParent.transform.parent = m_Player.GetDishTransform();
		go_StackFoodsParent.transform.localPosition = Vector3.zero;
		go_StackFoodsParent.transform.localScale = Vector3.one;
		go_StackFoodsParent.transform.localEulerAngles = new Vector3 (0,0,0);
		
		for(int i = 0 ; i < i_Num ; i ++)
		{
			// The list's last entry is the top of the player's stack.
			Transform trans =(Transform) m_Player.m_FoodsList[m_Player.m_FoodsList.Count-1];
			
			trans.parent = go_StackFoodsParent.transform;
			
			m_Player.m_FoodsList.RemoveAt(m_Player.m_FoodsList.Count-1);
			
			list_StackFoods.Add(trans);
		}
		
		Invoke("ClearOneStackFood",0.2f);
		
		Invoke("ClearTwoStackFood",0.55f);
		
		Invoke("ClearTwoStackFood2",0.9f);
	}
	
	private void ClearOneStackFood()
	{		
		Transform trans = (Transform)list_StackFoods[list_StackFoods.Count-1];

		list_StackFoods.RemoveAt(list_StackFoods.Count-1);	

		// Adds a fall-down effect, sized by this food's height, to the shared parent that holds
		// the remaining burgers.
		go_StackFoodsParent.AddComponent<Effect_FallDown>().Init(trans.GetComponent<cls_Food>().f_hight , 0.02f);
		
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S"));
		
		// The gold effect spawns 0.2 units below the burger and is destroyed after 0.2 seconds.
		go.transform.position = trans.position - new Vector3(0f,0.2f,0f); 
		
		go.transform.parent = transform ;
		
		Destroy(go,0.2f);
		
		trans.parent = null;
		
		Destroy(trans.gameObject);		
	}
	
	private void ClearTwoStackFood()
	{
		Transform trans = (Transform)list_StackFoods[list_StackFoods.Count-1];

		list_StackFoods.RemoveAt(list_StackFoods.Count-1);	
		
		go_StackFoodsParent.AddComponent<Effect_FallDown>().Init(trans.GetComponent<cls_Food>().f_hight , 0.03f);

        GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S"));
		
		go.transform.position = trans.position - new Vector3(0f,0.2f,0f); 
		
		go.transform.parent = transform ;
		
		Destroy(go,0.3f);
		
		trans.parent = null;
		
		Destroy(trans.gameObject);	
		
		// The field turns into chests at this second step, while the last two burgers are still on
		// the dish.
		FreshHamburgToMistery();
	}
	
	private void ClearTwoStackFood2()
	{
		Transform trans = (Transform)list_StackFoods[list_StackFoods.Count-1];

		list_StackFoods.RemoveAt(list_StackFoods.Count-1);	
		
		go_StackFoodsParent.AddComponent<Effect_FallDown>().Init(trans.GetComponent<cls_Food>().f_hight * 2f , 0.15f);
		
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S"));
		
		go.transform.position = trans.position - new Vector3(0f,0.2f,0f); 
		
		go.transform.parent = transform ;
		
		go.transform.localScale *= 1.5f;

		Destroy(go,0.4f);
		
		trans.parent = null;
		
		Destroy(trans.gameObject);	
		
        // Also removes the last remaining entry, without an effect.
        Transform t = (Transform)list_StackFoods[list_StackFoods.Count-1];

		list_StackFoods.RemoveAt(list_StackFoods.Count-1);	
		
        t.parent = null;
		
        Destroy(t.gameObject);		
		
		// The parent is destroyed only when all entries have been consumed.
		if(list_StackFoods.Count == 0)
		{
			Destroy(go_StackFoodsParent);
		}
	}
	
	/// <summary>
	/// Counts down each prop's destroy timer and deletes at most one expired prop per call. The
	/// break is needed because deleting changes hash_Props, and a Hashtable enumerator throws if
	/// its table is modified during the loop.
	/// </summary>
	private void PropsManaging()
	{
		foreach(DictionaryEntry entry in hash_Props)
	    {
	    	PropsInfo p = (PropsInfo)entry.Value;
	    	
	    	p.f_DestroyTime -= Time.deltaTime;
	    	
	    	if(p.f_DestroyTime<0)
	    	{
	    		DeteleProp((int)entry.Key);
	    		break;
	    	}
	    }
	}
	
	#endregion
	
	#region mistery mode
	
	/// <summary>
	/// Announces the chests, hides the announcement after 3 seconds, and stops the refill timer.
	/// Each burger not matching i_CurFoodID becomes a chest of type 200, 201 or 202 that lasts 7
	/// seconds. The field is refilled half a second after the chests expire.
	/// </summary>
	private void FreshHamburgToMistery()
	{
		SingleModeManager.GetThis().m_UI.Show_Announcement(str2);
		Invoke("CloseSystemAlert",3f);
		
		b_RefalshFood = false;
		f_CurReflashTime = 0f;
		
		ArrayList list_Temp = new ArrayList();
		
		// Counts the non-matching burgers, because this count selects the chance table below.
		int i_Num = 0;
		
		foreach(DictionaryEntry entry in hash_Props)
		{
			PropsInfo p = (PropsInfo)entry.Value;
			
			if(p.go_Prop.GetComponent<HambugryController>() &&
				p.go_Prop.GetComponent<HambugryController>().foodID != i_CurFoodID)
			{
				i_Num ++;	
			}
		}
		
		foreach(DictionaryEntry entry in hash_Props)
		{
			PropsInfo p = (PropsInfo)entry.Value;
			
			if (p.go_Prop.GetComponent<HambugryController> ()) {
			
				if (p.go_Prop.GetComponent<HambugryController> ().foodID != i_CurFoodID) {
					
					float f_NormalRate = 0f;
					float f_GoodRate = 0f;
					
					// Example: with i_Num 3, a roll of 0.93 lies between 0.9 and 1.0 and gives
					// type 201. With i_Num 0 or 1, every roll gives 200. Above 7, both rates stay
					// 0, so every roll gives 202.
					switch(i_Num)
					{
					case 0:
						f_NormalRate = 1f;
						break;
					case 1:
						f_NormalRate = 1f;
						break;
					case 2:
						f_NormalRate = 0.95f;
						f_GoodRate = 0.05f;
						break;
					case 3:
						f_NormalRate = 0.9f;
						f_GoodRate = 0.1f;
						break;
					case 4:
						f_NormalRate = 0.85f;
						f_GoodRate = 0.1f;
						break;
					case 5:
						f_NormalRate = 0.8f;
						f_GoodRate = 0.15f;
						break;
					case 6:
						f_NormalRate = 0.75f;
						f_GoodRate = 0.15f;
						break;
					case 7:
						f_NormalRate = 0.65f;
						f_GoodRate = 0.2f;
						break;
					}
					
					float f_Rate = Random.value;
					
					int i_TreasureType = 200;
					
					if(f_Rate < f_NormalRate)
					{
						i_TreasureType = 200;
					}
					else if(f_Rate < (f_NormalRate + f_GoodRate))
					{
						i_TreasureType = 201;	
					}
					else
					{
						i_TreasureType = 202;
					}
					
					GameObject go = AssetLoadManager.GetThis().InstantiateProps(i_TreasureType, p.go_Prop.transform.position.x , p.go_Prop.transform.position.y , p.go_Prop.transform.position.z);					
					Destroy(go , f_TresureDisappearanceTime);
				}
				
				// Every burger's key is collected, matching or not. Removal is deferred until
				// after the loop because hash_Props cannot change while it is being enumerated.
				list_Temp.Add((int)entry.Key);							
				
			}
		}
		
		for(int i = 0 ; i < list_Temp.Count ; i ++ )
		{
			OnlyDeteleProp((int)list_Temp[i]);
		}
		
		InitPropOrder();
		
		list_Temp.Clear();
		
		// The 7.5-second delay lets the 7-second chests vanish first, and InitAllFood switches
		// refilling back on.
		Invoke("InitAllFood",f_TresureDisappearanceTime + 0.5f); 
	}
	
	/// <summary>
	/// Types 0, 1 and 2 raise the normal, good and legend counters and show the new count. Any
	/// other type is ignored.
	/// </summary>
	public void AddTreasureNum(int type)
	{
		switch (type)
		{
		case 0:
			i_NormalTreasureNum ++;
			SingleModeManager.GetThis().m_UI.ShowTreasureNum(type,i_NormalTreasureNum);
			break;
		case 1:
			i_GoodTreasureNum ++;
			SingleModeManager.GetThis().m_UI.ShowTreasureNum(type,i_GoodTreasureNum);
			break;
		case 2:
			i_LegendTreasureNum ++;
			SingleModeManager.GetThis().m_UI.ShowTreasureNum(type,i_LegendTreasureNum);
			break;
		default:
			break;
		}
	}
		
	#endregion
	
	/// <summary>
	/// Invoked 3 seconds after the chest announcement.
	/// </summary>
	private void CloseSystemAlert()
	{
		SingleModeManager.GetThis().m_UI.m_AnnouncementPanel.SetActive(false);
	}
}
