/*
 * Runs a timed single-player mode in which the player collects hamburgers and each stack of five
 * earns ten points. GamePlaying runs every frame: it rotates tips, counts down the clock, expires
 * props and watches the player's food count and height. When five foods are held, DestoyFoods
 * moves them onto a temporary parent and schedules three timed clears that remove one, two and two
 * foods. Only the middle clear adds score, so a stack's points arrive about 0.55 seconds after it
 * is taken.
 */
using System;
using System.Collections;
using UnityEngine;
using SmartFoxClientAPI;
using SmartFoxClientAPI.Data;
using JsonFx.Json;


public class GameLogic_StackFood : GameLogic_Single
{
	private int i_CurIntegral = 0;

	private int i_CurFoodID;

	/// <summary>
	/// Seconds between random tips in ShowTips.
	/// </summary>
	private float f_ChangeTime = 15f;
	private float f_CurShowTime;

	private string str1 = "采集5个汉堡并叠加在一起";
	private string str2 = "分数已添加，可以继续采集";
	private string str3 = "每叠加到5个汉堡加十分";
	private string str4 = "在规定时间内可以反复叠加汉堡";

	/// <summary>
	/// Holds the foods taken from the player by DestoyFoods, with the topmost food first; the clear
	/// methods pop from the end.
	/// </summary>
	private ArrayList list_StackFoods = new ArrayList();

	private GameObject go_StackFoodsParent;

	public override void Init_ThisMode()
	{
		InitPropOrder ();

		for (int i = 0; i < m_PropSetting.i_MaxPropNum; i++) 
		{
			InstantiateAnProp();
		}

		// show game start
		SingleModeManager.GetThis ().m_UI.Show_Announcement (str1);
	}


	public override void GamePlaying()
	{
		// show comment
		ShowTips();

		// total game time
		if (f_GameTotalTime != 0) 
		{
			f_GameLeftTime -= Time.deltaTime;
			
			// When time runs out the round ends through GameWin, so the score so far is submitted
			// rather than treated as a failure.
			if (f_GameLeftTime < 0)
			{
				GameWin ();
			}
			
			// second refresh time left
			f_AddTimeToOneSecond += Time.deltaTime;
			// Refreshes the shown time about once a second, truncating to whole seconds, for
			// example 12.8 shows as 12.
			if (f_AddTimeToOneSecond > 1.0f) 
			{
				if(SingleModeManager.GetThis().UIController && f_GameLeftTime > 0)
				{
					SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft((int)f_GameLeftTime);
				}
				
				f_AddTimeToOneSecond = 0;
			}
		}

		// check all props each frame
		PropsManaging ();

		// judge player get hamburgries
		if (m_Player.m_FoodsList.Count >= 5) 
		{
			SingleModeManager.GetThis().m_UI.Show_Announcement (str2);
			ReachFoodDone ();
		}

		// Falling below this height counts as a loss.
		if (m_Player.transform.position.y < -0.1f)
		{
			m_Player.Lose ();
			m_GameStatus = enum_GameStatus.GameFail;
		}
	}

	public override void GameWin()
	{
		m_GameStatus = enum_GameStatus.GameWin;

		// Takes the level number from the level name after its first six characters, so a name
		// like "abcdef7" sends 7; Convert.ToInt32 throws if that remainder is not an integer.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEndSingleMode(Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6)),
		                                                                  i_CurIntegral, 0, 0);

		m_Player.DeleteAllFood ();

		UnEnableControl ();
	}

	public override void GameWinReturn(SingleLevelFinish info)
	{
		// hide play mask
		SingleModeManager.GetThis().UIController.transform.parent.gameObject.SetActive(false);
		
		GameObject go_GameFinish = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish")) as GameObject;
		go_GameFinish.GetComponent<UI_SingleGameFinish>().ShowGameFinishEX(info);
	}


	public override void GameLost()
	{
		b_ActionGameLost = true;
		
		UnEnableControl ();
		
		// The method name string must match RestartFromCurPosition, which runs after a one-second
		// pause.
		Invoke ("RestartFromCurPosition", 1f);
	}

	private void RestartFromCurPosition()
	{	
		f_GameGetReadyTime = 4;
		Camera.main.GetComponent<CameraSinglePlay> ().b_TouchRotateCam = true;
		LogicBegin ();
	}

	public override void ReachFatPanda (GameObject go_Panda)
	{

	}

	public override void PlayerGetProps(int id)
	{
		if (hash_Props.ContainsKey (id)) 
		{
			if( ((PropsInfo)hash_Props[id]).go_Prop.GetComponent <HambugryController>() )
			{
				// A hamburger with a different food ID is ignored and stays in play; other props
				// hide the score display before being deleted.
				if(((PropsInfo)hash_Props[id]).go_Prop.GetComponent <HambugryController>().foodID != i_CurFoodID)
				{
					return;
				}
			}
			else
			{
				SingleModeManager.GetThis().m_UI.HidePropsGetScore();
			}
		}
		DeteleProp (id);
	}

	public void PlayerPlayWinAnimation()
	{
		// Turns the model to face the camera, using only the horizontal part of its direction so
		// the model stays upright.
		m_Player.m_PlayerModel.transform.forward = new Vector3 (-Camera.main.transform.forward.x, 0, -Camera.main.transform.forward.z).normalized;
		m_Player.m_Animation.play ("win", WrapMode.Loop);
		m_Player.m_Animation.AnimationPlaySpeed (1f);
	}

	public void ReplacePlayerToStartPoint()
	{
		m_Player.ReplacePlayerToStartPoint ();
		Camera.main.GetComponent<CameraSinglePlay> ().InitCameraToTarget ();
		m_Player.b_PlayerControl = true;
		m_Player.CreateFoods (SingleModeManager.GetThis ().GetBeginningFoodNum (), 0);
	}

	private void PropsManaging()
	{
		foreach (DictionaryEntry pair in hash_Props) 
		{
			PropsInfo info = (PropsInfo)pair.Value;
			info.f_DestroyTime -= Time.deltaTime;

			if (info.f_DestroyTime < 0)
			{
				// Removing from the Hashtable invalidates the enumerator, so the loop stops after
				// one deletion; at most one expired prop is removed per frame.
				DeteleProp ((int)pair.Key);
				break;
			}
		}
	}

	private void ReachFoodDone()
	{
		DestoyFoods (5);
	}

	private void ShowTips()
	{
		f_CurShowTime += Time.deltaTime;

		if (f_CurShowTime > f_ChangeTime) 
		{
			f_CurShowTime = 0f;
			
			// The upper bound is exclusive for integers, so r is 0 or 1 and each tip has even
			// odds.
			int r = UnityEngine.Random.Range(0,2);
			
			switch (r)
			{
			case 0:
				SingleModeManager.GetThis().m_UI.Show_Announcement (str3);
				break;
			case 1:
				SingleModeManager.GetThis().m_UI.Show_Announcement (str4);
				break;
			default :
				break;
			}
		}
	}


	public void DestoyFoods(int i_Num)
	{
		go_StackFoodsParent = new GameObject();
		go_StackFoodsParent.name = "StackFoods";
		
		// The new parent sits at the dish's origin, so the moved foods keep their place on the
		// dish.
		go_StackFoodsParent.transform.parent = m_Player.GetDishTransform ();
		go_StackFoodsParent.transform.localPosition = Vector3.zero;
		go_StackFoodsParent.transform.localScale = Vector3.one;
		go_StackFoodsParent.transform.localEulerAngles = new Vector3(0,0,0);
		
		// copy reverse orders
		for (int i = 0; i < i_Num ; i++) 
		{
			// Takes from the end of the player's list, which needs at least i_Num foods.
			Transform t = (Transform)m_Player.m_FoodsList [m_Player.m_FoodsList.Count - 1];
			t.parent = go_StackFoodsParent.transform;
			m_Player.m_FoodsList.RemoveAt( m_Player.m_FoodsList.Count - 1);
			list_StackFoods.Add(t);
		}
		
		// clear
		Invoke ("ClearOneStackFood", 0.2f);
		Invoke ("ClearTwoStackFood", 0.55f);
		Invoke ("ClearTwoStackFood2", 0.9f);
	}
	
	private void ClearOneStackFood()
	{		
		Transform t1 = (Transform)list_StackFoods [list_StackFoods.Count - 1];
		list_StackFoods.RemoveAt( list_StackFoods.Count - 1);
		// Each clear adds another Effect_FallDown to the parent, passed the height of the foods it
		// removes.
		go_StackFoodsParent.AddComponent<Effect_FallDown> ().Init (t1.GetComponent <cls_Food>().f_hight, 0.02f);
		
		GameObject go = Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S")) as GameObject;
		go.transform.position = t1.position - new Vector3 (0, 0.2f, 0);
		go.transform.parent = this.transform;
		Destroy(go,0.2f);

		t1.parent = null;
		Destroy (t1.gameObject);
	}
	
	private void ClearTwoStackFood()
	{
		Transform t1 = (Transform)list_StackFoods [list_StackFoods.Count - 1];
		list_StackFoods.RemoveAt( list_StackFoods.Count - 1);
		// Passes twice the height because this clear removes two foods.
		go_StackFoodsParent.AddComponent<Effect_FallDown> ().Init (t1.GetComponent <cls_Food>().f_hight * 2, 0.03f);

		GameObject go = Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S")) as GameObject;
		go.transform.position = t1.position - new Vector3 (0, 0.2f, 0);
		go.transform.parent = this.transform;
		Destroy(go,0.3f);

		t1.parent = null;
		Destroy (t1.gameObject);

		Transform t2 = (Transform)list_StackFoods [list_StackFoods.Count - 1];
		list_StackFoods.RemoveAt( list_StackFoods.Count - 1);
		t2.parent = null;
		Destroy (t2.gameObject);

		// Adds ten points per finished stack and shows both the new total and the ten gained.
		i_CurIntegral += 10;
		SingleModeManager.GetThis().m_UI.ShowGetScore(i_CurIntegral, 10);

		if (b_OpenFakeRankingSystem)
		{
			CheckFakeRanking(i_CurIntegral);
		}
	}

	private void ClearTwoStackFood2()
	{
		Transform t1 = (Transform)list_StackFoods [list_StackFoods.Count - 1];
		list_StackFoods.RemoveAt( list_StackFoods.Count - 1);
		go_StackFoodsParent.AddComponent<Effect_FallDown> ().Init (t1.GetComponent <cls_Food>().f_hight * 2, 0.15f);

		GameObject go = Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S")) as GameObject;
		go.transform.position = t1.position - new Vector3 (0, 0.2f, 0);
		go.transform.parent = this.transform;
		go.transform.localScale *= 1.5f;
		Destroy(go,0.4f);

		t1.parent = null;
		Destroy (t1.gameObject);

		Transform t2 = (Transform)list_StackFoods [list_StackFoods.Count - 1];
		list_StackFoods.RemoveAt( list_StackFoods.Count - 1);
		t2.parent = null;
		Destroy (t2.gameObject);

		// Removes the temporary parent once every moved food has been destroyed.
		if (list_StackFoods.Count == 0) 
		{
			Destroy (go_StackFoodsParent);
		}
	}
}
