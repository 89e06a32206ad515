/*
 * Runs a timed single-player mode in which the player carries food to a panda for points and is
 * then carried back to the start through two portals. Init_ThisMode places both portals hidden and
 * spawns props. GamePlaying then runs every frame: it counts down time, checks for a fall and
 * steers the player during the portal phases. ReachFatPanda scores and hands off the carried food
 * and starts a chain: a delayed walk-in toward the final portal, PlayerWalkOutPortal hiding the
 * model, and DelayWalkOutPortal restoring it and walking it to the birth point. The walk and
 * scaling flags carry this sequence across frames, and both portal scalings share one timer.
 */
using UnityEngine;

public class GameLogic_SendFoodDirectly : GameLogic_Single {
	/// <summary>
	/// Running score. ReachFatPanda adds to it and GameWin sends it as the final result.
	/// </summary>
	private int     i_CurIntegral    = 0;
	/// <summary>
	/// Seconds between rotating tips in ShowTips. f_CurShowTime counts up toward it.
	/// </summary>
	private float   f_ChangeTime = 15.0f;
	private float   f_CurShowTime    = 0.0f;
	/// <summary>
	/// Number of foods handed in at the last delivery. DelayCreateFood uses it to size the next
	/// load.
	/// </summary>
	private int     i_SuccessSendNum = 0;
	
	private GameObject go_PortalBegin     = null;
	private GameObject go_PortalFinal     = null;
	/// <summary>
	/// Start position read in Init_ThisMode. The walk-out phase pushes the player here and ends
	/// once within 0.1 units of it.
	/// </summary>
	private Vector3  vec3_BirthPoint    = Vector3.zero;
	private bool     b_WalkInPortal     = false;
	private bool     b_WalkOutPorTal    = false;
	private bool     b_ScalingWalkInProtal  = false;
	private bool     b_ScalingWalkOutProtal = false;
	/// <summary>
	/// Shared by both portal scalings, so each one resets it to 0 when it finishes.
	/// </summary>
	private float    f_CurScalingTime   = 0.0f;
	
	/// <summary>
	/// Announcement texts: str1 at start, str2 on delivery, str3 on restart, str4 on a loss, and
	/// str5 and str6 as rotating tips.
	/// </summary>
	private string   str1 = "保持平稳的运送汉堡到终点";
	private string   str2 = "还有时间可以继续运送，等待传送";
	private string   str3 = "持续运送到目的地，积分可以垒加";
	private string   str4 = "还有时间，继续努力";
	private string   str5 = "带肉的汉堡积分较高";
	private string   str6 = "在规定时间内运送越多的汉堡积分越高";

	public override void Init_ThisMode() {
		vec3_BirthPoint = GameObject.Find("/ScenePropsObjects/PlayerBirthPoint").transform.position;
		go_PortalBegin  = AssetLoadManager.GetThis().InstantiateObject("Pr_Portal");
		go_PortalBegin.transform.localPosition = new Vector3(-7.9f, 0.0f, -14.1f);
		go_PortalBegin.transform.localEulerAngles = Vector3.zero;
		
		go_PortalFinal  = AssetLoadManager.GetThis().InstantiateObject("Pr_Portal");
		go_PortalFinal.transform.localPosition = new Vector3(7.2f, 0.0f, -15.0f);
		go_PortalFinal.transform.localEulerAngles = Vector3.zero;
		
		// Both portals start hidden. ReachFatPanda shows them, and the end of the walk-out or the
		// win animation hides them again.
		go_PortalBegin.SetActive(false);
		go_PortalFinal.SetActive(false);
		
		InitPropOrder();
		// Spawns props once, up to the configured maximum count.
		for (int i = 0; i < m_PropSetting.i_MaxPropNum; i++) {
            InstantiateAnProp();
		}
		
		SingleModeManager.GetThis().m_UI.Show_Announcement(str1);
	}
	
	public override void GamePlaying() {
		ShowTips();

		// A total time of 0 means the mode is untimed. Otherwise the countdown runs, and going
		// below zero calls GameWin.
		if (f_GameTotalTime != 0.0f) {
			f_GameLeftTime -= Time.deltaTime;
			if (f_GameLeftTime < 0.0f) {
				GameWin();
			}
			// Refreshes the on-screen timer about once a second rather than every frame. For
			// example, with 0.016 s frames the total first passes 1.0 on the 63rd frame (1.008).
			f_AddTimeToOneSecond += Time.deltaTime;
			if (f_AddTimeToOneSecond > 1.0f) {
				if (SingleModeManager.GetThis().UIController && f_GameLeftTime > 0.0f) {
					SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft((int)(f_GameLeftTime));
				}
				f_AddTimeToOneSecond = 0.0f;
			}
		}
		
		// Dropping below y = -0.1 counts as falling off and fails the game.
		if (m_Player.transform.position.y < -0.1f) {
			m_GameStatus = enum_GameStatus.GameFail;
		}
		
		// During walk-in, and only while under max speed, the player is pushed toward the final
		// portal. VelocityChange ignores mass, so mass scales the push directly. Below speed 1, an
		// extra mass*3 is added each frame to get a stopped player moving.
		if (b_WalkInPortal) {
			if (m_Player.rigidbody.velocity.magnitude < m_Player.f_MaxSpeed) {
				Vector3 v3 = Vector3.zero;
				if (m_Player.rigidbody.velocity.magnitude < 1) {
					v3 += (go_PortalFinal.transform.position - m_Player.transform.position).normalized * m_Player.rigidbody.mass * 3;
				}
				v3 += (go_PortalFinal.transform.position - m_Player.transform.position).normalized * m_Player.rigidbody.mass * Time.deltaTime * 4.0f;
				m_Player.rigidbody.AddForce(v3, ForceMode.VelocityChange);
			}
		}
		// Each frame of walk-out nudges the player toward the birth point. Within 0.1 units, it
		// hides the portals, stops the body, returns control and ends the phase.
		if (b_WalkOutPorTal) {
			m_Player.AnimationPlaying();
			if ((m_Player.transform.position - vec3_BirthPoint).magnitude < 0.1f) {
				go_PortalBegin.SetActive(false);
				go_PortalFinal.SetActive(false);
				m_Player.rigidbody.velocity = Vector3.zero;
				m_Player.b_PlayerControl = true;
				b_WalkOutPorTal = false;
				SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert("汉堡增加\n再接再厉");
			}
			else {
				Vector3 v31 = (vec3_BirthPoint - m_Player.transform.position).normalized * m_Player.rigidbody.mass * Time.deltaTime;
				m_Player.rigidbody.AddForce(v31, ForceMode.VelocityChange);
			}
		}
		PropsManaging();
		PortalScaling();
	}
	
	public override void GameWin() {
		m_GameStatus = enum_GameStatus.GameWin;
		// The level name from index 6 onward must parse as an integer, otherwise Convert.ToInt32
		// throws.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEndSingleMode(System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring (6)), System.Convert.ToInt32(i_CurIntegral), 0, 0);
		m_Player.DeleteAllFood();
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft(0);
		UnEnableControl();
	}
	
	public override void GameWinReturn(SingleLevelFinish info) {		
		SingleModeManager.GetThis().UIController.transform.parent.gameObject.SetActive(false);
		
		GameObject go = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish")) as GameObject;
		go.GetComponent<UI_SingleGameFinish>().ShowGameFinishEX(info);
	}
	
	/// <summary>
	/// A loss is not final. Control is removed and RestartFromCurPosition runs one second later
	/// through Invoke, which finds it by this exact name string.
	/// </summary>
	public override void GameLost() {
		b_ActionGameLost = true;
		UnEnableControl();
		Invoke("RestartFromCurPosition", 1.0f);
		SingleModeManager.GetThis().m_UI.Show_Announcement(str4);
	}
	
	/// <summary>
	/// Sets a 4-second ready countdown and re-enables touch camera rotation before restarting the
	/// logic flow.
	/// </summary>
	void RestartFromCurPosition() {
		f_GameGetReadyTime = 4.0f;
		Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = true;
		LogicBegin();
	}
	
	public override void ReachFatPanda(GameObject go_Panda) {
		SingleModeManager.GetThis().m_UI.Show_Announcement(str2);
		
		// The count is read first because the loop shrinks the list. Each pass takes the current
		// last food, so the list empties from the end.
		int i_Count = m_Player.m_FoodsList.Count;
		i_SuccessSendNum = i_Count;
		int i_OldCredit = i_CurIntegral;
		for (int i = 0; i < i_Count; i++) {
			Transform child = (Transform)m_Player.m_FoodsList[m_Player.m_FoodsList.Count - 1];
			// Only IDs 135 and 137 score, at 10 and 20 points. Other foods are still handed off,
			// for nothing. For example, two 135s and one 137 give 40.
			switch (child.GetComponent<cls_Food>().i_ID) {
			case 135: //全麦面包
				i_CurIntegral += 10;
				break;
			case 137: //肉类三明治
				i_CurIntegral += 20;
				break;
			}
			m_Player.m_FoodsList.RemoveAt(m_Player.m_FoodsList.Count - 1);
			child.parent = null;
			// The detached food gets a TransObjectController aimed at the panda.
			child.gameObject.AddComponent<TransObjectController>();
			child.GetComponent<TransObjectController>().SetTarget(go_Panda);
		}
		
		GameObject go_Text = Instantiate(Resources.Load("Prefabs/Effect/E_Fluctuating")) as GameObject;
		go_Text.transform.position = m_Player.transform.position + new Vector3(0.0f, 1.0f, 0.0f);
		Destroy(go_Text, 1.0f);
		
		// The gain shown is the score difference from before the loop.
		SingleModeManager.GetThis().m_UI.ShowGetScore(i_CurIntegral, i_CurIntegral - i_OldCredit);
		SingleModeManager.GetThis().m_UI.Show_PropAlert("成功送达\n加" + (i_CurIntegral - i_OldCredit) + "分");
		
		if (b_OpenFakeRankingSystem) {
			CheckFakeRanking(i_CurIntegral);
		}
		
		
		// Starts the portal sequence: the portals appear, PortalScaling grows the final one, the
		// player is frozen facing it and the camera is locked. One second later, DelayWalkInPortal
		// begins the push.
		go_PortalBegin.SetActive(true);
		go_PortalFinal.SetActive(true);
		Invoke("DelayWalkInPortal", 1.0f);
		b_ScalingWalkInProtal = true;
		m_Player.b_PlayerControl = false;
		m_Player.rigidbody.velocity = Vector3.zero;
		m_Player.m_Animation.play("throw", WrapMode.Loop);
		m_Player.m_Animation.AnimationPlaySpeed(0.8f);
		m_Player.m_PlayerModel.transform.forward = (go_PortalFinal.transform.position - m_Player.transform.position).normalized;
		Camera.main.GetComponent<CameraSinglePlay>().SetPositionAndLock(new Vector3(5.1f, 3.12f, -8.86f), new Vector3(25.3f, 124.3f, 0));
	}
	
	void DelayWalkInPortal() {
		b_WalkInPortal = true;
		m_Player.m_Animation.play("excitement", WrapMode.Loop);
		m_Player.m_Animation.AnimationPlaySpeed(0.9f);
	}
	
	/// <summary>
	/// Hides the model parts, the dish and equipped items, stops the walk-in push and starts
	/// growing the begin portal. One second later, DelayWalkOutPortal shows them again.
	/// </summary>
	public void PlayerWalkOutPortal() {
		m_Player.m_Animation.play("forward", WrapMode.Loop);
		m_Player.m_PlayerModel.transform.rotation = Quaternion.LookRotation(vec3_BirthPoint - this.m_Player.transform.position);
		
		this.m_Player.m_PlayerModel.transform.Find("Ca_Panda_Body_01").renderer.enabled = false;
		this.m_Player.m_PlayerModel.transform.Find("Ca_Panda_Head_01").renderer.enabled = false;
		this.m_Player.m_PlayerModel.transform.Find("yanzhu03_Ca_Mario_01").renderer.enabled = false;
		this.m_Player.m_PlayerModel.transform.Find("Ca_Mario_01_yanzhu02").renderer.enabled = false;
		this.m_Player.m_DishFood.transform.parent.renderer.enabled = false;
		GameObject[] playerEquipPoints = ShopUI.GetEquipPoints(this.m_Player.m_PlayerModel);
		// Only equip points with at least one child are touched, and only their first child.
		for (int i = 0; i < playerEquipPoints.Length; i++) {
			if (0 < playerEquipPoints[i].transform.childCount &&
				playerEquipPoints[i].transform.GetChild(0)) {
				playerEquipPoints[i].transform.GetChild(0).renderer.enabled = false;
			}
		}
		
		b_WalkInPortal = false;
		f_CurScalingTime = 0.0f;
		b_ScalingWalkOutProtal = true;
		Invoke("DelayWalkOutPortal", 1.0f);
		Camera.main.GetComponent<CameraSinglePlay>().UnLockCamera();
		Camera.main.GetComponent<CameraSinglePlay>().InitCameraToTarget();
	}
	
	/// <summary>
	/// Reverses the hiding done by PlayerWalkOutPortal, then starts the walk-out push and hands
	/// over a new food load.
	/// </summary>
	void DelayWalkOutPortal() {
		this.m_Player.m_PlayerModel.transform.rotation = Quaternion.LookRotation(vec3_BirthPoint - this.m_Player.transform.position);
		this.m_Player.m_PlayerModel.transform.Find("Ca_Panda_Body_01").renderer.enabled = true;
		this.m_Player.m_PlayerModel.transform.Find("Ca_Panda_Head_01").renderer.enabled = true;
		this.m_Player.m_PlayerModel.transform.Find("yanzhu03_Ca_Mario_01").renderer.enabled = true;
		this.m_Player.m_PlayerModel.transform.Find("Ca_Mario_01_yanzhu02").renderer.enabled = true;
		this.m_Player.m_DishFood.transform.parent.renderer.enabled = true;
		GameObject[] playerEquipPoints = ShopUI.GetEquipPoints(this.m_Player.m_PlayerModel);
		for (int i = 0; i < playerEquipPoints.Length; i++) {
			if (0 < playerEquipPoints[i].transform.childCount &&
				playerEquipPoints[i].transform.GetChild(0)) {
				playerEquipPoints[i].transform.GetChild(0).renderer.enabled = true;
			}
		}
		
		b_WalkOutPorTal = true;
		DelayCreateFood();
	}
	
	public void PlayerPlayWinAnimation() {
		// Turns the model to face the camera, using only the camera's horizontal direction.
		this.m_Player.m_PlayerModel.transform.forward = new Vector3(-Camera.main.transform.forward.x, 0, -Camera.main.transform.forward.z).normalized;
		m_Player.m_Animation.play("win", WrapMode.Loop);
		m_Player.m_Animation.AnimationPlaySpeed(1.0f);
		
		if (this.go_PortalBegin.activeSelf) {
			this.go_PortalBegin.SetActive(false);
		}
		if (this.go_PortalFinal.activeSelf) {
			this.go_PortalFinal.SetActive(false);
		}
	}
	
	public void ReplacePlayerToStartPoint() {
		SingleModeManager.GetThis().m_UI.Show_Announcement(str3);
		m_Player.ReplacePlayerToStartPoint();
		Camera.main.GetComponent<CameraSinglePlay>().InitCameraToTarget();
		m_Player.b_PlayerControl = true;
		DelayCreateFood();
	}
	
	/// <summary>
	/// The next load grows with the last delivery: 5 delivered gives 8, 4 gives 6, and 0 gives 2.
	/// </summary>
	public void DelayCreateFood() {
		int count = 0;
		if (i_SuccessSendNum > 4) {
			count = i_SuccessSendNum + 3;
		} else {
			count = i_SuccessSendNum + 2;
		}
		m_Player.CreateFoods(count, 0);
	}

	public void DelayCreateOneFood() {
		m_Player.CreateFoods(1, 0);
	}

	void PropsManaging() {
	}
	
	/// <summary>
	/// Every f_ChangeTime seconds, one of two tips is chosen at random. Integer Random.Range
	/// excludes its upper bound, so the index is 0 or 1.
	/// </summary>
	void ShowTips(){
		f_CurShowTime += Time.deltaTime;
		if(f_CurShowTime >  f_ChangeTime){
			f_CurShowTime = 0;
			int i_Index = Random.Range (0, 2);
			switch(i_Index){
				case 0:
				SingleModeManager.GetThis ().m_UI.Show_Announcement(str5);
					break;
				case 1:
				SingleModeManager.GetThis ().m_UI.Show_Announcement(str6);
					break;
			}
		
		
		}
	
	}
	
	/// <summary>
	/// Each active flag grows its portal linearly from scale 0 to just over 1 in about one second,
	/// driven by the shared f_CurScalingTime.
	/// </summary>
	private void PortalScaling() {
		if (b_ScalingWalkInProtal) {
			f_CurScalingTime += Time.deltaTime;
			go_PortalFinal.transform.localScale = f_CurScalingTime * Vector3.one;
			if (f_CurScalingTime > 1.0f) {
				b_ScalingWalkInProtal = false;
				f_CurScalingTime = 0.0f;
			}
		}
		
		if (b_ScalingWalkOutProtal) {
			f_CurScalingTime += Time.deltaTime;
			go_PortalBegin.transform.localScale = f_CurScalingTime * Vector3.one;
			if (f_CurScalingTime > 1.0f) {
				b_ScalingWalkOutProtal = false;
				f_CurScalingTime = 0.0f;
			}
		}
	}
}
