/*
 * Runs a timed single-player mode in which the player stacks four foods of one kind for points.
 * The player starts with one food of a random kind, and IfCanGetThisProp and PlayerGetProps refuse
 * foods that don't match i_CurFoodID. Props spawn in three waves: at the start, after 5 seconds
 * and after 10 seconds. When four foods are carried, DestoyFoods moves them into a temporary stack
 * that invoked steps clear over 0.9 seconds for 10 points; delivering to the panda scores whatever
 * is carried.
 */
using UnityEngine;
using System.Collections;

public class GaneLogic_CollectSameFoods : GameLogic_Single {

    //积分相关
	private int i_CurIntegral = 0; //当前奖励积分
	
	private int i_CurFoodID = 0;   //当前食物ID
	
	private bool b_PlayerGetStartFood = false; //主角已经获取食物
	
	//提示信息
	private float f_CurShowTime = 0; //当前秒数
	private float f_ChangeTime = 15;  //秒换提示一次
	
	private string str1 = "采集4个相同形状汉堡并叠加在一起";
	private string str2 = "分数已添加，可以继续采集";
	private string str3 = "叠加到4个相同形状汉堡加十分";
	private string str4 = "在规定时间内可以反复叠加汉堡";
	private string str5 = "一定要采集和手上汉堡相同形状的";
	private string str6 = "分数越高，奖励越高";
	
	private GameObject go_StackFoodsParent;
	/// <summary>
	/// Holds foods being cleared. DestoyFoods adds to its end and the three Clear steps take from
	/// its end, removing 1 + 1 + 2 = 4 entries in total, which matches the four DestoyFoods is
	/// given.
	/// </summary>
	private ArrayList list_StackFoods = new ArrayList();
	
	int i_Part1;
	int i_Part2;
	int i_Part3;
	
	//做个分阶段生成功能
	private bool b_Part2 = false;
	private bool b_Part3 = false;
	
	private float f_Part2Time = 5;
	private float f_Part3Time = 10;
	
	private float f_CurPartTime;
	
	public override void Init_ThisMode()
	{
		InitPropOrder();
		
		// Splits the prop count into waves. With i_MaxPropNum 12, Part1 and Part2 are 3 and Part3
		// gets 6. The three always sum to i_MaxPropNum; below 3 the first two are negative, so
		// their loops spawn nothing.
		i_Part1 = (int)m_PropSetting.i_MaxPropNum/3 - 1;
		i_Part2 = i_Part1;
		i_Part3 = m_PropSetting.i_MaxPropNum - i_Part1 - i_Part2;
		
		for(int i=0;i<i_Part1;i++)
		{
			InstantiateAnProp();
		}
		
		//提示信息
		SingleModeManager.GetThis().m_UI.Show_Announcement(str1);
	}
	
	void Part2Instantiate()
	{
		for(int i=0;i<i_Part2;i++)
		{
			InstantiateAnProp();
		}
	}
	
	void Part3Instantiate()
	{
		for(int i=0;i<i_Part3;i++)
		{
			InstantiateAnProp();
		}
	}
	
	public override void GamePlaying()
	{
		
		ShowTips();
		
		// f_CurPartTime only grows, and each flag lets its wave fire once: wave two after 5
		// seconds and wave three after 10.
		f_CurPartTime += Time.deltaTime;
		
		if(!b_Part2)
		{
			if(f_Part2Time < f_CurPartTime)
			{
				b_Part2 = true;
				Part2Instantiate();
			}
		}
		
		if(!b_Part3)
		{
			if(f_Part3Time < f_CurPartTime)
			{
				b_Part3 = true;
				Part3Instantiate();
			}
		}
		
		// On the first playing frame the player gets one food, 142 or 143 with equal chance
		// because Random.Range(0, 2) yields 0 or 1. That ID becomes the kind to collect.
		if(!b_PlayerGetStartFood)
		{
			int foodID = 142;
			int random = Random.Range(0, 2);
			if(random == 0) foodID = 143;
			
			i_CurFoodID = foodID;
			m_Player.CreateFoods(1, foodID);
			
			b_PlayerGetStartFood = true;
		}
		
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
		
		PropsManaging();
		
		// DestoyFoods removes four foods from the list at once, so this fires once per completed
		// stack and not on every frame.
		if(m_Player.m_FoodsList.Count >= 4)
		{
			ReachFoodDone();
			//新UI提示
			SingleModeManager.GetThis().m_UI.Show_Announcement(str2);
		}
		
		if(m_Player.transform.position.y < -0.1f)
		{
			m_Player.Lose();
			m_GameStatus = enum_GameStatus.GameFail;
		}
	}
	
	public override void GameWin()
	{
		m_GameStatus = enum_GameStatus.GameWin;
		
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
		int currentFoodsNum = m_Player.m_FoodsList.Count;
		
		// Scoring follows delivery in GameLogic_CollectFoods: ID 135 adds 10 and any other ID 20,
		// taken from the end of the list. Here, though, the effect and score popup appear even
		// when no food is carried.
		for(int a=0; a<currentFoodsNum; a++)
		{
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
			
			GameObject go_DustEffect = Instantiate(Resources.Load("Prefabs/Effect/E_Fluctuating") as GameObject) as GameObject;
			go_DustEffect.transform.position = m_Player.transform.position + new Vector3(0f, 1f, 0f);
			Destroy(go_DustEffect, 1f);
		
			SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().ShowGetScore(i_CurIntegral, 10);
	}
	
	
	public override void PlayerGetProps(int id)
	{
		if(hash_Props.ContainsKey(id))
		{
			// A burger of the wrong kind returns early and leaves the prop in place, while any
			// non-burger hides the prop score popup. An id missing from the table still reaches
			// DeteleProp.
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
	
	public override bool IfCanGetThisProp(int id, GameObject go = null)
	{
		// With empty hands, the offered id becomes the kind to collect, so the first pick always
		// succeeds, and a kind of 0 accepts anything. For example, an empty list and id 7 set
		// i_CurFoodID to 7 and return true.
		if(m_Player.m_FoodsList.Count == 0)
		{
			i_CurFoodID = id;
		}
		
		if(i_CurFoodID == 0 || i_CurFoodID == id)
			return true;
		
		return false;
	}
	
	public void PlayerPlayWinAnimation()
	{
		m_Player.m_PlayerModel.transform.forward = new Vector3(-Camera.main.transform.forward.x,0,-Camera.main.transform.forward.z).normalized;
		
		m_Player.m_Animation.play("win", WrapMode.ClampForever);
		m_Player.m_Animation.AnimationPlaySpeed(1.0f);
	}
	
	public void ReplacePlayerToStartPoint()
	{
		m_Player.ReplacePlayerToStartPoint();
		Camera.main.GetComponent<CameraSinglePlay>().InitCameraToTarget();
		m_Player.b_PlayerControl = true;
		// Puts the player back with the mode's starting number of foods, created with ID 0.
		m_Player.CreateFoods(SingleModeManager.GetThis().GetBeginningFoodNum(), 0);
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
	
	//达到4个相同食物 清理
	void ReachFoodDone()
	{
		//消除4个食物	
		DestoyFoods(4);
	}
	
	public void DestoyFoods(int i_Num)
	{	
		//将主角变成消除食物时的充满状态
		
		go_StackFoodsParent = new GameObject();
		// The stack parent is placed at the dish origin. Reparenting through Transform.parent
		// keeps each food's world position, so the foods don't jump when moved under it.
		go_StackFoodsParent.name = "StackFoods";
		go_StackFoodsParent.transform.parent = m_Player.GetDishTransform();
		go_StackFoodsParent.transform.localPosition = Vector3.zero;
		go_StackFoodsParent.transform.localScale = Vector3.one;
		go_StackFoodsParent.transform.localEulerAngles = new Vector3(0,0,0);
				
		// The list must hold at least i_Num foods. Foods are popped from the end, so
		// list_StackFoods ends with the food that had the lowest list index of the ones moved.
		for(int i=0;i<i_Num;i++)
		{
			Transform food = m_Player.m_FoodsList[m_Player.m_FoodsList.Count-1] as Transform;
			
			food.parent = go_StackFoodsParent.transform;
			m_Player.m_FoodsList.RemoveAt(m_Player.m_FoodsList.Count-1);
			list_StackFoods.Add(food);
		}
		
		// The three steps run at 0.2, 0.55 and 0.9 seconds and are called by name; each takes from
		// the end of list_StackFoods.
		Invoke ("ClearOneStackFood", 0.2f);
		Invoke ("ClearTwoStackFood", 0.55f);
		Invoke ("ClearTwoStackFood2", 0.9f);
	}
	
	void ClearOneStackFood()
	{
		Transform food = list_StackFoods[list_StackFoods.Count-1] as Transform;
		list_StackFoods.RemoveAt(list_StackFoods.Count-1);
		
		// Each step adds another Effect_FallDown to the same parent, passing the removed food's
		// height; the last step passes twice the height because it removes two foods.
		go_StackFoodsParent.AddComponent<Effect_FallDown>().Init(food.GetComponent<cls_Food>().f_hight, 0.02f);
		
		GameObject go_DustEffect = Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S") as GameObject) as GameObject;
			
		go_DustEffect.transform.position = food.position - new Vector3(0, 0.2f, 0);
		go_DustEffect.transform.parent = transform;
		Destroy(go_DustEffect, 0.2f);
		
		food.parent = null;
		Destroy(food.gameObject);
	}
	
	void ClearTwoStackFood()
	{
		Transform food = list_StackFoods[list_StackFoods.Count-1] as Transform;
		list_StackFoods.RemoveAt(list_StackFoods.Count-1);
		
		go_StackFoodsParent.AddComponent<Effect_FallDown>().Init(food.GetComponent<cls_Food>().f_hight, 0.03f);
		
		GameObject go_DustEffect = Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S") as GameObject) as GameObject;
			
		go_DustEffect.transform.position = food.position - new Vector3(0, 0.2f, 0);
		go_DustEffect.transform.parent = transform;
		Destroy(go_DustEffect, 0.3f);
		
		food.parent = null;
		Destroy(food.gameObject);
		
		// Of the three Clear steps, only this one awards points, so each cleared stack of four
		// adds exactly 10.
		i_CurIntegral += 10;
		//UI物体显示奖励积分
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().ShowGetScore(i_CurIntegral, 10);
		
		if(b_OpenFakeRankingSystem) CheckFakeRanking(i_CurIntegral);
	}
	
	void ClearTwoStackFood2()
	{
		Transform food = list_StackFoods[list_StackFoods.Count-1] as Transform;
		list_StackFoods.RemoveAt(list_StackFoods.Count-1);
		
		go_StackFoodsParent.AddComponent<Effect_FallDown>().Init(food.GetComponent<cls_Food>().f_hight*2, 0.15f);
		
		GameObject go_DustEffect = Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S") as GameObject) as GameObject;
			
		go_DustEffect.transform.position = food.position - new Vector3(0, 0.2f, 0);
		go_DustEffect.transform.parent = transform;
		go_DustEffect.transform.localScale *= 1.5f;
		
		Destroy(go_DustEffect, 0.4f);
		
		food.parent = null;
		Destroy(food.gameObject);
		
		
		//只摧毁中间的食物
		food = list_StackFoods[list_StackFoods.Count-1] as Transform;
		list_StackFoods.RemoveAt(list_StackFoods.Count-1);
		food.parent = null;
		Destroy(food.gameObject);
		
		if(list_StackFoods.Count == 0) Destroy(go_StackFoodsParent);
	}
	
	void ShowTips()
	{
		f_CurShowTime += Time.deltaTime;
		
		if(f_CurShowTime > f_ChangeTime)
		{
			f_CurShowTime = 0;
			// Random.Range(0, 4) yields 0 to 3, so str3 to str6 each show one time in four.
			int ran = Random.Range(0,4);
			
			switch (ran) {
			case 0:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str3);
				break;
			case 1:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str4);
				break;
			case 2:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str5);
				break;
			case 3:
				SingleModeManager.GetThis().m_UI.Show_Announcement(str6);
				break;
			}
		}
	}
}
