/*
 * Drives the single-player character. Start builds the equipped model and a dish of stacked foods,
 * sets the level's forward direction and loads per-level speed thresholds from JSON. Update then
 * pulls the game status from the single-mode manager each frame. While playing, it turns the
 * chosen direction into acceleration, moves and rotates, and sheds foods when speed crosses a
 * threshold. Foods live in m_FoodsList as transforms ordered bottom to top, and every removal path
 * pops from the end of that list.
 */
using UnityEngine;
using JsonFx.Json;

//////////////////////////////////////////////////
//主要玩家角色的控制脚本，实例化了一盘食物。单机玩法与网络玩法的控制方式略有不同，又SingleMode的具体玩家模块去调用上面的基础类
//////////////////////////////////////////////////

public class SinglePlayerController : cls_Player
{
#region parameter
	
	/// <summary>
	/// Added in Start; LetPlayerFallDown clears all its buffers.
	/// </summary>
	[HideInInspector]
	public SinglePlayerBufferManager m_BufferManager;
	
	/// <summary>
	/// Direction gates read by AccelerationLogic: when one is false, that axis contributes nothing,
	/// even on a diagonal.
	/// </summary>
	[HideInInspector]
	public bool b_GoForward = true;
	[HideInInspector]
	public bool b_GoBack = true;
	[HideInInspector]
	public bool b_GoRight = true;
	[HideInInspector]
	public bool b_GoLeft = true;
	/// <summary>
	/// Update calls FoodDropping only while this is true.
	/// </summary>
	[HideInInspector]
	public bool b_FoodDrop = true;
	
	#endregion
	
#region initialization
	/// <summary>
	/// Order matters: the dish must exist before CreateFoods, and m_StandardDirection and the speed
	/// tables must be set before Update moves the player or checks food drops.
	/// </summary>
	void Start()
	{
		// Buffer Check Controller
		m_BufferManager = this.gameObject.AddComponent<SinglePlayerBufferManager>();
		// Gives the buffer manager this controller so the two can work together.
		m_BufferManager.SetSinglePlayerComponent(this);
		
		// Builds the model for the current equip page; a null result falls back to the empty panda
		// asset loaded below.
		GameObject PandaObject 
			= ShopUI.UpdateToMyEquip(cls_PlayerData.GetPlayerData().GetMyAnimal().elist[cls_PlayerData.GetPlayerData().GetMyAnimal().currEPId].equips, false);
		if(PandaObject == null)
		{
			m_PlayerModel = AssetLoadManager.GetThis().
					InstantiateObject("An_Panda_Empty_01", Vector3.zero, Quaternion.identity);
		}
		else
		{
			m_PlayerModel = PandaObject;
		}
		
		// Renamed to the same name whichever source produced it.
		m_PlayerModel.name = "An_Panda_Empty_01";
		m_PlayerModel.transform.parent = transform;
		m_PlayerModel.transform.localPosition = Vector3.zero;
		
		//扶正玩家角色的朝向为生成点的朝向
		m_PlayerModel.transform.localRotation = GameObject.Find("/ScenePropsObjects/PlayerBirthPoint").transform.rotation;
		
		// Looked up on whichever model was chosen above.
		m_headMesh = ShopUI.GetHeadMesh(m_PlayerModel);
		m_headBone = ShopUI.GetHeadBone(m_PlayerModel);
		
		// initialize animation component
		m_Animation = gameObject.GetComponent<cls_Animation>();
		m_Animation.Init();
		// Frozen at speed 0; LetPlayerFallDown sets it back to 1.
		m_Animation.m_AnimationState.speed = 0;
		
		// initialize maggic
		GetComponent<MorGamePlaying>().Init(m_PlayerModel);
		
		// 实例化一份食物
		m_DishFood = new GameObject();
		m_DishFood.name = "Foods";
		// The food container hangs off the prop bone, so foods follow the hand animation;
		// CreateFoods re-finds it by the path Bip01/Bip01 Prop1/objBox01/Foods under this object
		// if the reference is lost.
		m_DishFood.transform.parent = m_PlayerModel.transform.Find("Bip01/Bip01 Prop1/objBox01");
		m_DishFood.transform.localPosition = new Vector3(0, -0.05f, 0);
		m_DishFood.transform.localScale = Vector3.one;
		m_DishFood.transform.localEulerAngles = new Vector3(90, 0, 0);
		
		// Init Logic of single mode gameplay.
		CreateFoods(SingleModeManager.GetThis().GetBeginningFoodNum(), 0);
		
		// 注册前进方向
		if(GameObject.Find("LevelDirection") == false)
		{
			// Created only when the scene lacks one, using the camera's yaw alone, so its forward
			// axis stays horizontal.
			GameObject levelDirection = new GameObject();
			levelDirection.name = "LevelDirection";
			// 默认通电后就按摄像机正方向行进
			levelDirection.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
		}
		// The basis for all input directions in AccelerationLogic and for SetPlayerOut.
		m_StandardDirection = GameObject.Find("LevelDirection").transform;
		if(Camera.main.GetComponent<cls_MainCamera>())
			Camera.main.GetComponent<cls_MainCamera>().SetLevelDirectionGO(m_StandardDirection.gameObject);
	
		// 采用Level的序号算出了该关的速度列表
		int i_LevelID = 0;
		if (GlobalController.GetThis().IfNewGuideLevel())
		{
			// 如果是新手引导的情况下
			i_LevelID = 0;
		}
		else
		{
			// Takes everything after the sixth character as a 1-based level number; a name like
			// "Level_3" gives "3", so index 2. A non-numeric suffix throws.
			i_LevelID = System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6))-1;
		}
				
		string s_Ha = SingleModeManager.GetThis().s_CharaterDataInfo;
		// Deserializes the whole settings array and picks this level's entry; an index past its
		// end throws.
		m_FoodDropSpeed = JsonReader.Deserialize<SingleMode_FoodToSpeedSetting[]>(s_Ha)[i_LevelID];
		// f_Speed is read by FoodDropping as ascending speed thresholds, and i_Part as the food
		// count allowed at each level.
		f_FoodsTiltLevelSpeed = m_FoodDropSpeed.f_Speed;
		f_FoodsTiltLevelDepart = m_FoodDropSpeed.i_Part;
	}
	
	/////////////////////////////////////////////////
	// Update is called once per frame
	/////////////////////////////////////////////////
	void Update()
	{
		// Without game logic, the last known status is kept.
		if(SingleModeManager.GetThis().GetGameLoginc())
			m_GameStatus = SingleModeManager.GetThis().GetGameLoginc().m_GameStatus;
		
		switch(m_GameStatus)
		{
		case enum_GameStatus.GamePlaying:
			
			// 玩家自由的移动方向进行主控制的管理
			if(b_PlayerControl == true)
			{
				
				// ControlCommand picks the direction, and AccelerationLogic rebuilds
				// vec_CurAcceleration from it. The inversion below must happen before PlayerMove
				// consumes that value.
				ControlCommand();
				AccelerationLogic();
				
				if(b_ObjectiveControl == true)
				{
					// Flipping the sign reverses all controls while b_ObjectiveControl is set.
					vec_CurAcceleration *= -1;
				}
				
				PlayerMove();
				PlayerRotation();
				
				FoodShaking();
				if(b_FoodDrop == true)
				{
					FoodDropping();
				}
					
				SoundPlay();
				if(b_AnimationPlaying == true)	AnimationPlaying();
			}
	
			
			break;
		case enum_GameStatus.GameFail:
			
			// A fallen player already loops the jump animation from LetPlayerFallDown.
			if (b_PlayerFallDown == false)
				AnimationPlaying();
			
			break;
		case enum_GameStatus.GameWin:
			
			// Zeroed every frame, so the player stays put for the win sequence.
			rigidbody.velocity = Vector3.zero;
			
			AnimationPlaying();
			break;
		case enum_GameStatus.GameStop:
			break;
		case enum_GameStatus.GameCountDownLock:
			// During the countdown lock, the whole player object is destroyed once it sinks below
			// y = -0.5.
			if(transform.position.y < -0.5f)
			{
				GameObject.Destroy(gameObject);
			}

			break;
		}
	}
	
	#endregion
	
	
#region logic of control	
	/////////////////////////////////////////////////
	// 加速度的运算过程(方向控制)
	/////////////////////////////////////////////////
	private void AccelerationLogic()
	{
		// restore中间变量
		vec_CurAcceleration = Vector3.zero;
		// Diagonals add both components, so with both gates open their length is about 1.41 times
		// f_AccelerationFactor. With one gate closed, only the other axis remains; a closed gate
		// on a single direction gives zero.
		switch (m_CurrentControlDirect)
		{
		//方向计算
		case enum_CONTROLLER_Direct.Control_上:
			if(b_GoForward == false) break;
			vec_CurAcceleration += m_StandardDirection.forward * f_AccelerationFactor;
			break;
		case enum_CONTROLLER_Direct.Control_下:
			if(b_GoBack == false) break;
			vec_CurAcceleration -= m_StandardDirection.forward * f_AccelerationFactor;
			break;
		case enum_CONTROLLER_Direct.Control_左:
			if(b_GoLeft == false) break;
			vec_CurAcceleration -= m_StandardDirection.right * f_AccelerationFactor;
			break;
		case enum_CONTROLLER_Direct.Control_右:
			if(b_GoRight == false) break;
			vec_CurAcceleration += m_StandardDirection.right * f_AccelerationFactor;
			break;
		case enum_CONTROLLER_Direct.Control_左上:
			if(b_GoForward == true)
				vec_CurAcceleration += m_StandardDirection.forward * f_AccelerationFactor;
			if(b_GoLeft == true)
				vec_CurAcceleration -= m_StandardDirection.right * f_AccelerationFactor;
			break;
		case enum_CONTROLLER_Direct.Control_左下:
			if(b_GoBack == true)
				vec_CurAcceleration -= m_StandardDirection.forward * f_AccelerationFactor;
			if(b_GoLeft == true)
				vec_CurAcceleration -= m_StandardDirection.right * f_AccelerationFactor;
			break;
		case enum_CONTROLLER_Direct.Control_右下:
			if(b_GoBack == true)
				vec_CurAcceleration -= m_StandardDirection.forward * f_AccelerationFactor;
			if(b_GoRight == true)
				vec_CurAcceleration += m_StandardDirection.right * f_AccelerationFactor;
			break;
		case enum_CONTROLLER_Direct.Control_右上:
			if(b_GoForward == true)
				vec_CurAcceleration += m_StandardDirection.forward * f_AccelerationFactor;
			if(b_GoRight == true)
				vec_CurAcceleration += m_StandardDirection.right * f_AccelerationFactor;
			break;
		case enum_CONTROLLER_Direct.Control_空:
			vec_CurAcceleration = Vector3.zero;
			break;
		default:
			break;
		}
		
		if(m_ControlWay == enum_ControlWay.Mouse)
		{
			// 这里是修正水平动量的而计算，当然角度变了速度也有所变化，修正的方法是节约的
			// 随着鼠标移动方向发送变化而改变。
			// 通过计算鼠标上一次位置与现在位置的方向来计算旋转量
		
			Vector2 v_mouseMove = new Vector2(f_LastMouseX - f_CurMouseX,
			                                  f_LastMouseY - f_CurMouseY);
			// Scales acceleration by mouse travel since the last sample: 100 units of movement
			// gives 1.2. No movement gives zero acceleration.
			float f_coefficientRotate = v_mouseMove.magnitude * 0.012f;
			
			if(f_coefficientRotate > 10f)
			{
				// Caps the multiplier at 10, reached at about 833 units of movement.
				f_coefficientRotate = 10f;
			}
			vec_CurAcceleration *= f_coefficientRotate;
		}
	}
	
	#endregion

#region logic of game	
	/////////////////////////////////////////////////
	// 玩家角色对象受到炸弹冲击后掉下深渊的逻辑
	/////////////////////////////////////////////////
	public void LetPlayerFallDown()
	{
		// Locks the camera and hands the model to PlayerFallDown, then stops input.
		Camera.mainCamera.GetComponent<CameraSinglePlay>().LockCamera();
		this.gameObject.AddComponent<PlayerFallDown>().Init(m_PlayerModel);
		b_PlayerControl = false;
		b_PlayerFallDown = true;
		// All foods are scattered before the collider is disabled.
		DropFoods(m_FoodsList.Count);
		m_Animation.play("jump", WrapMode.Loop);
		m_Animation.m_AnimationState.speed = 1;
		// An impulse of 5 × mass gives an upward velocity change of 5, whatever the mass.
		rigidbody.AddForce(Vector3.up * rigidbody.mass * 5, ForceMode.Impulse);
		collider.enabled = false;
		
		m_BufferManager.RemoveAllBuffer();
	}

	#endregion

#region logic of food
	/////////////////////////////////////////////////
	//这个食物创建逻辑控制比较复杂，建议不要随便改动，否则有可能会引发一些问题
	/////////////////////////////////////////////////
	public void CreateFoods(int[] idArray)
	{
		// Appends on top of any existing stack: the summed heights of current foods give the
		// starting height for new ones.
		int i_currFoodCount = m_FoodsList.Count;
		
		if(!m_DishFood)
		{
			m_DishFood = transform.Find("Bip01/Bip01 Prop1/objBox01/Foods").gameObject;
		}
		float f_currhight = 0;
		for(int i = 0; i < m_FoodsList.Count; i++)
		{
			f_currhight += ((Transform)m_FoodsList[i]).GetComponent<cls_Food>().f_hight;
		}
		for(int i = i_currFoodCount; i < i_currFoodCount + idArray.Length; i++)
		{
			// A missing prefab is logged and skipped, but i still advances, so later names keep
			// their stack index.
			Object food = Resources.Load("Prefabs/Food/Sp_Food_Hamburg_" + idArray[i - i_currFoodCount]);
			if(!food)
			{
				Debug.LogError("error" + idArray[i - i_currFoodCount]);
				continue;
			}
			GameObject newfood = Instantiate(food, Vector3.zero, Quaternion.identity) as GameObject;
			// Scales with the player's x scale so the stack matches a resized character.
			newfood.transform.localScale *= transform.localScale.x;
			newfood.transform.parent = m_DishFood.transform;
			newfood.transform.localRotation = Quaternion.identity;
			// Gives each piece a random spin about Y for variety.
			newfood.transform.GetChild(0).localRotation = Quaternion.EulerAngles(0, Random.Range(0f, 360f), 0);
			newfood.transform.localPosition = new Vector3(0, f_currhight, 0);
			f_currhight += newfood.GetComponent<cls_Food>().f_hight;
			//食物简化部分
			newfood.GetComponent<cls_Food>().i_ID = idArray[i - i_currFoodCount];

			newfood.name = "temp_Food" + i;
			
			m_FoodsList.Add(newfood.transform);
		}
	}

	/// <summary>
	/// With id 0, each food is independently 135 or 137 with equal chance; otherwise all use id.
	/// i_Num of 0 creates nothing.
	/// </summary>
	public void CreateFoods(int i_Num, int id = 0)
	{
		int[] a = new int[i_Num];
		for (int i = 0; i < i_Num; i++)
		{
			if(id == 0)
			{
				if(Random.value > 0.5f)
				{
					a[i] = 135;
				}
				else
				{
					a[i] = 137;
				}
			}
			else
			{
				a[i] = id;
			}
		}

		CreateFoods(a);
	}

	/// <summary>
	/// Pops the top i_Num foods; i_Num must not exceed the list size. The sound plays even for 0.
	/// </summary>
	private void DropFoods(int i_Num)
	{
		as_DropFood.Play();
		
		for (int i = 0; i < i_Num; i++)
		{
			Transform currfood = (Transform)m_FoodsList[m_FoodsList.Count - 1];
			m_FoodsList.RemoveAt(m_FoodsList.Count - 1);
			
			foreach(Transform trans in currfood)
			{
				trans.gameObject.AddComponent<Rigidbody>();
				trans.gameObject.AddComponent<FoodPiecesController>();
				trans.gameObject.rigidbody.mass = 0.2f;
				trans.gameObject.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
				float f_RandomRange = Random.value - 0.5f;
				// Each piece is pushed 30 along the player's velocity direction plus a random
				// offset of up to ±5, equal on all three axes. At zero velocity, only the offset
				// remains.
				trans.gameObject.rigidbody.AddForce((rigidbody.velocity.normalized)*30 + new Vector3(f_RandomRange, f_RandomRange, f_RandomRange)*10);
			}
			
			// Detaching lets the pieces survive the destruction of their parent food.
			currfood.DetachChildren();
			GameObject.Destroy(currfood.gameObject);
		}
		
	}
	
	/** Food掉落逻辑
	 */
	private void FoodDropping()
	{
		if(0 < m_FoodsList.Count)
		{
			i_SpeedLevel = 0;
			// Counts how many leading thresholds the speed exceeds. For thresholds [3,6,9] and
			// speed 7, i_SpeedLevel is 2.
			for(int i = 0; i < f_FoodsTiltLevelSpeed.Length; i++)
			{
				if(rigidbody.velocity.magnitude > f_FoodsTiltLevelSpeed[i])
				{
					i_SpeedLevel = i + 1;
				}
				else
				{
					break;
				}
			}
			
			
			// 掉落逻辑
			if(i_SpeedLevel != 0 && i_LastSpeedTiltLevel != i_SpeedLevel)
			{
				// Drops only when the level changes, and only down to that level's allowed count.
				// For parts [8,5,2], 10 foods at level 2 drop 5, leaving 5.
				if(m_FoodsList.Count > f_FoodsTiltLevelDepart[i_SpeedLevel-1])
				{
					DropFoods(m_FoodsList.Count - f_FoodsTiltLevelDepart[i_SpeedLevel-1]);
				}
			}
			
			//食物危险警报Logic
			if (i_SpeedLevel < f_FoodsTiltLevelSpeed.Length)
			{
				// 当前的障碍物系数
				int i_CurrSpeedToHurt = 0;
				// Counts leading part limits above the current food count. For parts [8,5,2] and 6
				// foods this gives 1, so the alert compares against the second speed threshold.
				for(int i = 0; i < f_FoodsTiltLevelDepart.Length; i++)
				{
					if(m_FoodsList.Count < f_FoodsTiltLevelDepart[i])
					{
						i_CurrSpeedToHurt = i + 1;
					}
					else
					{
						break;
					}
				}
				// Keeps the previous flag so the UI is notified only when the alert state changes.
				bool b_Count = b_WillBeFall;
				if(rigidbody.velocity.magnitude*f_BalanceFactor + f_CloseAlertSpeed > f_FoodsTiltLevelSpeed[i_CurrSpeedToHurt])
				{
					b_WillBeFall = true;
				}
				else
				{
					b_WillBeFall = false;
				}
				if(b_Count != b_WillBeFall)
				{
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().ShowDangerAlert(b_WillBeFall);
				}
			}
			
			
			// Remembers the level so a level drops foods once. Falling below it and rising again
			// triggers it again.
			i_LastSpeedTiltLevel = i_SpeedLevel;
		}
	}

	public void SetPlayerOut()
	{
		// Replaces the move speed with 2 units along the level's forward axis.
		vec_MoveSpeed = m_StandardDirection.forward * 2;
	}

	public void HandleOutHalfFood(GameObject target)
	{
		rigidbody.velocity = Vector3.zero;
		m_Animation.play("throw", WrapMode.Once);
		// Half, rounded down, with at least one: 5 foods throw 2, 1 food throws 1.
		int num_half = m_FoodsList.Count /2;
		if (0 == num_half)
		{
			num_half = 1;
		}
		for (int i=0; i< num_half; i++)
		{
			Transform outfood = (Transform)m_FoodsList[m_FoodsList.Count - 1];
			m_FoodsList.RemoveAt(m_FoodsList.Count - 1);
			// Unparented and handed to TransObjectController with the target.
			outfood.parent = null;
			outfood.gameObject.AddComponent<TransObjectController>();
			outfood.GetComponent<TransObjectController>().SetTarget(target);
		}
	}

	public void Lose()
	{			
		// Scatters everything, then hides the dish bone. Velocity is kept when falling so the
		// fall's physics continue.
		if(m_FoodsList.Count > 0)
			DropFoods(m_FoodsList.Count);
		
		m_PlayerModel.transform.Find("Bip01/Bip01 Prop1/objBox01").gameObject.SetActive(false);
		if(!b_PlayerFallDown)	rigidbody.velocity = Vector3.zero;
	}
	
	/////////////////////////////////////////////////
	// 赢得游戏后的逻辑
	/////////////////////////////////////////////////
	public void Win()
	{
		// Tallies the score before ThrowFood detaches the dish.
		WinPrepare();
		m_Animation.play("throw", WrapMode.Once);
		ThrowFood();
	}
	
	public void WinPrepare()
	{
		rigidbody.velocity = Vector3.zero;
		
		// 食物积分统计
		i_FinalFoodIntegral = 0;
		// Sums i_Integral over the stack; destroyed entries are skipped with a log.
		for(int i = 0; i < m_FoodsList.Count; i++)
		{
			
			Transform currfood = (Transform)m_FoodsList[i];
			if(currfood)
			{
				i_FinalFoodIntegral += currfood.GetComponent<cls_Food>().i_Integral;
			}
			else
			{
				Debug.Log("bug alert -------------devtester");
			}
		}
	}

	public void DeleteAllFood()
	{
		// Destroys the dish's parent, which holds the Foods container, after detaching it from the
		// model, then empties the list.
		GameObject g = m_DishFood.transform.parent.gameObject;
		g.transform.parent = null;
		Destroy(g);
		m_FoodsList.Clear();
	}
	
	
	/// 销毁食物。
	/// inout：销毁食物的数量。
	/// output： 无
	public void DestoyFoods(int i_Num)
	{
		// Pops and destroys without physics or sound; the count must not exceed the list size.
		for (int i = 0; i < i_Num; i++)
		{
			Transform currfood = (Transform)m_FoodsList[m_FoodsList.Count - 1];
			m_FoodsList.RemoveAt(m_FoodsList.Count - 1);
			GameObject.Destroy(currfood.gameObject);
		}
	}
	
	/// 玩家获胜时食物全部扔出去
	public void ThrowFood()
	{
		// Sends the dish's parent, foods included, off with TransObjectController; m_FoodsList is
		// left as is.
		GameObject g = m_DishFood.transform.parent.gameObject;
		g.transform.parent = null;
		g.AddComponent<TransObjectController>();
		// When the detached parent is this bone, it is no longer under the model, so this check
		// guards the lookup.
		if(m_PlayerModel.transform.Find("Bip01/Bip01 Prop1/objBox01"))
			m_PlayerModel.transform.Find("Bip01/Bip01 Prop1/objBox01").gameObject.SetActive(false);
		GameObject sek_victory =
			Instantiate(Resources.Load("Prefabs/Effect/E_Fluctuating")) as GameObject;
		// Spawns the effect 1 unit above the thrown dish and removes it after 1 second.
		sek_victory.transform.position = g.transform.position + new Vector3(0, 1f, 0);
		Destroy(sek_victory, 1.0f);
	}
	
	/// 玩家复位
	public void ReplacePlayerToStartPoint()
	{
		transform.localPosition = GameObject.Find("/ScenePropsObjects/PlayerBirthPoint").transform.position;
		// Restores the model's facing to the birth point, as Start does.
		m_PlayerModel.transform.localRotation = GameObject.Find("/ScenePropsObjects/PlayerBirthPoint").transform.rotation;
	}

	public Transform GetDishTransform()
	{
		// Returns the Foods container that holds the stacked foods.
		return m_DishFood.transform;
	}
	#endregion	
}
