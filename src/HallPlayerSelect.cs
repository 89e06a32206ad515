/*
 * Controls one selectable pet model in the hall. Awake builds a holder with the base model playing
 * a looping "stand" clip. UpdateMyEquip rebuilds the model with equipment through ShopUI and then
 * calls IntialSinglePlayer, which registers the clips and sets b_Init; Update does nothing until
 * then. Each frame the pet turns to face the main camera, reacts to clicks by playing a Selected
 * clip, falls back to Stay, and plays random idle variations. Once morph data is ready it also
 * drives a facial morph cycle. Selection is shared between pets through static fields on
 * cls_PlayerData and the static i_StartPlay counter.
 */
using UnityEngine;
using System;
/// <summary>
/// 大厅PET 选择器
/// </summary>
public class HallPlayerSelect : MonoBehaviour {
	private bool b_Init = false;
	/// <summary>
	/// Set through SetMyPlayerID and used as an index into min_level, so it must be below that
	/// array's length.
	/// </summary>
	private int m_playerID;	// 宠物身份 0 --4 


	public GameObject m_playerGO;	// 宠物实物
	public GameObject[] current_PointEquipment; // 宠物装备
	private GameObject[] equipment_Point; // 宠物装备ID 集合

	#region 普通状态的动画
	public string cur_ClipName;
	public Animation m_Animation;
	/// <summary>
	/// State of the clip last requested through play; Update reads its name and length.
	/// </summary>
	public AnimationState m_AnimationState;
	
	
	public AnimationClip ani_Stay;
	public AnimationClip ani_SelectBefore1;
	public AnimationClip ani_SelectBefore2;
	public AnimationClip ani_SelectBefore3;
	public AnimationClip ani_SelectBefore4;
	public AnimationClip ani_Selected;
	public AnimationClip ani_Selected2;
	public AnimationClip ani_Selected3;
	public AnimationClip ani_Selected4;

	public AnimationClip ani_UnSelect;
	
	private float f_CurTime;
	#endregion
	
	
	private Camera mCamera;
	
	/// <summary>
	/// Set when a click hits this pet and cleared when a click hits something else; a click that
	/// hits nothing leaves it unchanged.
	/// </summary>
	private bool b_Selected = false;
	private float f_MaxPlaySelectedTime = 0;
	private float f_CurPlaySelectedTime = 0;
	
	public AnimationClip m_PlayerAniClip;
	/// <summary>
	/// These transform values come from the inspector and are applied to the holder in Awake.
	/// </summary>
	public Vector3 vec_LocalScale;
	public Vector3 vec_LocalPosition;
	public Vector3 vec_LocalEular;
	
	
	
	/// <summary>
	/// Seconds spent in Stay before an idle variation plays; redrawn after every variation.
	/// </summary>
	float f_ChangeTime = 3;// 玩家几秒钟一次改变动作
	/// <summary>
	/// How many times a Selected clip repeats before Update returns the pet to Stay.
	/// </summary>
	int i_MaxPlayTime = 2;
	/// <summary>
	/// Minimum pet grade per player id, so id 2 can only be chosen at grade 40 or above.
	/// </summary>
	int[] min_level = {0,20,40,60};
	public int[] GetMinLevel()
	{
		return min_level;
	}
	void Awake()
	{
		m_playerID = 0;
		current_PointEquipment = new GameObject[ShopUI.i_countEquip];// 初始化装备数目
		m_playerGO = new GameObject();
		
		/// 创建模型，加载模型
		GlobalController.GetThis().InstantiateObject("An_Panda_Empty_01").transform.parent = m_playerGO.transform;
		
		// 设置空物体位置
		m_playerGO.transform.parent = this.transform;
		m_playerGO.transform.localPosition = vec_LocalPosition;
		m_playerGO.transform.localEulerAngles = vec_LocalEular;
		m_playerGO.transform.localScale = vec_LocalScale;
		
		// 加载动作
		m_PlayerAniClip.wrapMode = WrapMode.Loop;
		// The clip is added to child 0, which is the model instantiated just above.
		m_playerGO.transform.GetChild(0).animation.AddClip(m_PlayerAniClip,"stand");
		m_playerGO.transform.GetChild(0).animation.Play("stand");
		equipment_Point = ShopUI.GetEquipPointsParent(m_playerGO);
	}
	
	
	/// <summary>
	/// 最终初始化。在装备和动作都就绪后再调用。
	/// </summary>
	void IntialSinglePlayer()
	{
		// Hides the prop at this bone path; if the rebuilt model lacks that path, Find returns
		// null and this line throws.
		m_playerGO.transform.GetChild(0).Find("Bip01/Bip01 Prop1/objBox01").gameObject.SetActive(false);
		m_Animation = m_playerGO.transform.GetChild(0).animation;
		m_Animation.AddClip(ani_Stay,"Stay");
		m_Animation.AddClip(ani_SelectBefore1,"SelectBefore1");
		m_Animation.AddClip(ani_SelectBefore2,"SelectBefore2");
		m_Animation.AddClip(ani_SelectBefore3,"SelectBefore3");
		m_Animation.AddClip(ani_SelectBefore4,"SelectBefore4");
		m_Animation.AddClip(ani_Selected,"Selected");
		m_Animation.AddClip(ani_Selected2,"Selected2");
		m_Animation.AddClip(ani_Selected3,"Selected3");
		m_Animation.AddClip(ani_Selected4,"Selected4");
		m_Animation.AddClip(ani_UnSelect,"UnSelect");
		play("Stay",WrapMode.Loop);
		AnimationPlaySpeed(1f);
		
		// The first idle delay (0.5 to 2 s) is shorter than later ones (2 to 5 s), so each pet
		// moves soon after appearing.
		f_ChangeTime = UnityEngine.Random.Range(0.5f,2);
		// The counter is static, so pets initialised one after another open with different clips:
		// the first gets 1 and plays SelectBefore1, and the fifth gets 5 % 5 = 0 and plays
		// SelectBefore4.
		i_StartPlay ++;
		int r1 = i_StartPlay%5;
		switch(r1)
		{
		case 0:
			play("SelectBefore4",WrapMode.Once);
			break;
		case 1:
			play("SelectBefore1",WrapMode.Once);
			break;
		case 2:
			play("SelectBefore2",WrapMode.Once);
			break;
		case 3:
			play("SelectBefore3",WrapMode.Once);
			break;
		case 4:
			play("SelectBefore4",WrapMode.Once);
			break;
		}
		
		b_Init = true;
	}
	
	static int i_StartPlay = 0;
	void Update () 
	{
		if(!b_Init)
			return;
		// Uses the camera's forward vector negated and flattened onto the ground plane, so the pet
		// turns toward the camera without tilting.
		transform.forward = new Vector3(-Camera.main.transform.forward.x,0,-Camera.main.transform.forward.z);

		if (!UICamera.IsShowSpringUI() && CheckIsInControl())
		{
			float rand = UnityEngine.Random.value;
			if(rand < 0.25)
				play("Selected",WrapMode.Loop);
			else if(rand < 0.5)
				play("Selected2",WrapMode.Loop);
			else if(rand < 0.75)
				play("Selected3",WrapMode.Loop);
			else 
				play("Selected4",WrapMode.Loop);
			
			// For example, a 1.2 s clip with i_MaxPlayTime 2 plays for 2.3 s before returning to
			// Stay.
			f_MaxPlaySelectedTime = m_AnimationState.length * i_MaxPlayTime - 0.1f;
		}
		else if(!b_Selected)
		{		
			// A pet that is no longer selected steps out of any Selected clip through UnSelect.
			if(m_AnimationState != null)
			{
				if(m_AnimationState.name == "Selected" ||m_AnimationState.name == "Selected2" || m_AnimationState.name == "Selected3" || m_AnimationState.name == "Selected4")
				{
					play("UnSelect",WrapMode.Once);
				}
			}
		}
		
		if(b_Selected)
		{
			if(m_AnimationState.name == "Selected" || m_AnimationState.name == "Selected2" || m_AnimationState.name == "Selected3" || m_AnimationState.name == "Selected4")
			{
				f_CurPlaySelectedTime += Time.deltaTime;
				if(f_CurPlaySelectedTime > f_MaxPlaySelectedTime)
				{
					play("Stay",WrapMode.Loop);
					f_CurPlaySelectedTime = 0;
				}
			}
		}
		
		// Clips played with WrapMode.Once end on their own; this returns the pet to looping Stay.
		if(!m_Animation.isPlaying)
		{
			play("Stay",WrapMode.Loop);
		}
		
		
		// The timer only advances while Stay is current, but the check below runs every frame
		// regardless.
		if(m_AnimationState != null)
		if(m_AnimationState.name == "Stay")
		{
			f_CurTime += Time.deltaTime;
		}
		if(f_CurTime > f_ChangeTime )// 几秒变动一次
		{
			f_ChangeTime = UnityEngine.Random.Range(2f,5f);
			// Each branch draws a fresh random value, so the chances are 0.25, 0.375, 0.28125 and
			// 0.09375 for SelectBefore1 to 4, not a quarter each.
			if(UnityEngine.Random.value > 0.75f)
				play("SelectBefore1",WrapMode.Once);
			else if(UnityEngine.Random.value > 0.5f)
				play("SelectBefore2",WrapMode.Once);
			else if(UnityEngine.Random.value > 0.25f)
				play("SelectBefore3",WrapMode.Once);
			else
				play("SelectBefore4",WrapMode.Once);
			f_CurTime = 0;
			
		}
		
		
		// 表情MORPHER 相关
		if(b_MorpherInit)
		{
			MorpherPlay();
		}
		else if(b_Init)
		{
			// Tried every frame after b_Init until InitMorpher succeeds, which depends on
			// HallManager having loaded its morph data.
			InitMorpher(m_playerGO.transform.Find("An_Panda_Empty_01").gameObject);
		}
		
	}
	
	#region Morpher 动画

	MorpherJsonInfo cur_MorInfo;
	MegaMorph mor;
	
	float f_Time = 0;
	float f_CurStayMaxMorTime = 0;
	/// <summary>
	/// Phase of the morph cycle: 0 plays forward, 1 rolls back, 2 waits.
	/// </summary>
	int i_TimeState = 0;
	
	/// <summary>
	/// Replaced in InitMorpher by the array HallManager returns.
	/// </summary>
	MorpherJsonInfo[] m_MorDatas = new MorpherJsonInfo[4];
	float f_StayTime =2;
	float f_PlayTime = 1;
	float f_PlaySpeed = 1;
	
	private bool b_MorpherInit = false;
	/// <summary>
	/// f_Time is both the clock and the percent passed to Play. It rises past f_PlayTime (1), holds
	/// for 1 s, falls back below 0, then waits f_StayTime (2 s). After the wait the phase is either
	/// 0 again or another wait, and a new channel set is drawn.
	/// </summary>
	void MorpherPlay()
	{
		switch(i_TimeState)
		{
				// 序列帧过程
			case 0:
			if(f_Time > f_PlayTime)	// 相当于播放了
			{
				f_CurStayMaxMorTime += Time.deltaTime;
				if(f_CurStayMaxMorTime > 1)
				{
					f_CurStayMaxMorTime = 0;
					i_TimeState = 1;
				}
				break;
			}
			f_Time += Time.deltaTime *f_PlaySpeed;
			Play(f_Time,cur_MorInfo);
			break;
			// 序列帧回滚
			case 1:
			f_Time -= Time.deltaTime*f_PlaySpeed;
			Play(f_Time,cur_MorInfo);
			if(f_Time < 0)
			{
				f_Time = 0;
				i_TimeState = 2;
			}
			break;
			// 暂时原地等待
			case 2:
			f_Time += Time.deltaTime *f_PlaySpeed;
			if(f_Time > f_StayTime)
			{
				f_Time = 0;
				// 随机2结 或者 0
				if(UnityEngine.Random.value > 0.5)
					i_TimeState = 0;
				else
					i_TimeState = 2;
				
				// 切换Morpher动画结构
				float r = UnityEngine.Random.value;
				// Each branch covers a 0.2 wide slice of r, and r of exactly 0 falls to the final
				// else.
				if(r>0&&r <= 0.2f)
				{
					cur_MorInfo = m_MorDatas[0];
				}
				else if(r>0.2f&&r<=0.4f)
				{
					cur_MorInfo = m_MorDatas[1];
				}
				else if(r>0.4f&&r<=0.6f)
				{
					cur_MorInfo = m_MorDatas[2];
				}
				else if(r>0.6f&&r<=0.8f)
				{
					cur_MorInfo = m_MorDatas[3];
				}
				else if(r>0.8f&&r<=1f)
				{
					cur_MorInfo = m_MorDatas[4];
				}
				else
				{
					cur_MorInfo = m_MorDatas[3];
				}
			}
			break;
		}
	}

	private void Play(float percent,MorpherJsonInfo curMor)
	{
		// Each channel receives percent times its own weight, so f_Time 0.5 with a weight of 80
		// gives 40.
		for(int i = 0;i < curMor.i_Chan.Length;i++)
		{
			mor.SetPercent(curMor.i_Chan[i],percent * curMor.f_ChanPercent[i]);
		}
	}
	#endregion
	#region 普通动画
	/// <summary>
	/// Requests for the clip already current are ignored, so looping clips are not restarted every
	/// frame. wrapMode is set on the whole Animation component, not on the clip state.
	/// </summary>
	public void play(string s_ClipName,WrapMode wrapMode = WrapMode.Once)
	{
		if(cur_ClipName != s_ClipName)
		{
			cur_ClipName = s_ClipName;
			m_playerGO.transform.GetChild(0).animation.CrossFade(s_ClipName);
			m_Animation.wrapMode = wrapMode;
			m_AnimationState = m_Animation[cur_ClipName];
			if(m_AnimationState == null)
			{
				print("fffffffffffffffffffffffffffff");
			}
		}
	}
	/// <summary>
	/// 强制播放下上动作
	/// </summary>
	public void EnforcePlay()
	{
		// Restarts the current clip, bypassing the same-name check in play.
		m_Animation.Play(cur_ClipName);
	}
	public void AnimationPlaySpeed(float f_PlaySpeed)
	{
		if(m_AnimationState != null)
		{
			m_AnimationState.speed = f_PlaySpeed;
		}
	}
	#endregion
	#region 常规接口
	/// <summary>
	/// Acts only on the frame the left button goes down. It raycasts up to 500 units and matches
	/// this pet by object name, not by reference.
	/// </summary>
	private bool CheckIsInControl()
	{
		bool b_Flag = false;
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 500))
			{
				if(hit.transform.name == gameObject.name)
				{
					// Ids pair as 0 with 1 and 2 with 3; clicking the partner of the last choice
					// is ignored without updating lastChoicePlayer.
					if(cls_PlayerData.lastChoicePlayer == 0 && m_playerID == 1 ||cls_PlayerData.lastChoicePlayer == 1 && m_playerID == 0 ||
					   cls_PlayerData.lastChoicePlayer == 2 && m_playerID == 3 ||cls_PlayerData.lastChoicePlayer == 3 && m_playerID == 2)
					{
						return false;
					}
					cls_PlayerData.lastChoicePlayer = m_playerID;
					// While the camera tween runs the click is ignored, though lastChoicePlayer
					// has already been updated above.
					if(UnityEngine.Camera.main.GetComponent<RotationCameraTest>().GetIsTween())
					{
						return false;					
					}
					// The pet changes only if the player's animal exists, its grade reaches
					// min_level for this id, and this pet is not already current.
					if(cls_PlayerData.GetPlayerData().GetMyAnimal() != null && cls_PlayerData.GetPlayerData().GetMyAnimal().grade >= min_level[m_playerID]
					   && cls_PlayerData.currentChoicePlayer != m_playerID)
					{
						cls_PlayerData.currentChoicePlayer = m_playerID;	// 可以改变了
						// 改变装备
						cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageChangeMyEquipGroup(cls_PlayerData.currentChoicePlayer);
						
						// 销毁以前这家伙可能存在的粒子状态
						GameObject go = transform.parent.gameObject;
						// Removes the light effect from sibling pets under the same parent, except
						// the one now current.
						for(int i =0;i <go.transform.GetChildCount();i++)
						{
							Transform tf = go.transform.GetChild(i).Find("E_Panda_Light_01");
							if(tf != null)
							{
								if(go.transform.GetChild(i).GetComponent<HallPlayerSelect>().m_playerID != cls_PlayerData.currentChoicePlayer)
									DestroyImmediate(tf.gameObject);
							}
						}
						
						GameObject E_Panda_Sky_01 = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01"));	// 加载特效
						E_Panda_Sky_01.transform.parent =  gameObject.transform;
						E_Panda_Sky_01.transform.localPosition = Vector3.up * 0.02f;
						E_Panda_Sky_01.name = "E_Panda_Light_01";
					}
					// Even when the level check fails, the click still selects this pet and starts
					// the camera tween.
					b_Flag = true;
					b_Selected = true;
					UnityEngine.Camera.main.GetComponent<RotationCameraTest>().BeginTween(hit.transform.gameObject);
				}
				else 
				{
					b_Selected = false;
				}
			}
		}
		return b_Flag;
	}
	
	
	public void SetMyPlayerID(int id)
	{
		m_playerID = id;
	}
	
	/// <summary>
	/// 更新玩家装备
	/// </summary>
	/// <param name="equip">Equipment info.</param>
	public void UpdateMyEquip(MSG_MyEquipment equip)
	{
		// A non-null result is the new model; giving it the Awake model's name lets InitMorpher
		// find it by name.
		GameObject result = ShopUI.UpdateToMyEquip(m_playerGO,current_PointEquipment,ref equipment_Point,equip.equips,false);
		if(result != null)
		{
			result.name = "An_Panda_Empty_01";
			result.transform.parent = m_playerGO.transform;
			IntialSinglePlayer();
		}
	}
	public void InitMorpher(GameObject go)
	{
		// Returns quietly until HallManager reports its morph data is loaded; Update calls this
		// again next frame.
		if(!HallManager.shareInstance.b_InitMorData)
			return;
		m_MorDatas = GameObject.Find("HallManager").GetComponent<HallManager>().GetMorData();
		float r = UnityEngine.Random.value;
		if(r>0&&r <= 0.2f)
		{
			cur_MorInfo = m_MorDatas[0];
		}
		else if(r>0.2f&&r<=0.4f)
		{
			cur_MorInfo = m_MorDatas[1];
		}
		else if(r>0.4f&&r<=0.6f)
		{
			cur_MorInfo = m_MorDatas[2];
		}
		else if(r>0.6f&&r<=0.8f)
		{
			cur_MorInfo = m_MorDatas[3];
		}
		else if(r>0.8f&&r<=1f)
		{
			cur_MorInfo = m_MorDatas[4];
		}
		else
		{
			cur_MorInfo = m_MorDatas[3];
		}
		// The morph requires a child named Ca_Panda_Head_01 under the given model.
		mor = go.transform.Find("Ca_Panda_Head_01").GetComponent<MegaMorph>();
		go.transform.Find("Ca_Panda_Head_01").GetComponent<MegaModifyObject>().enabled = true;
		// The morph cycle starts only when the first data set has channels and the MegaMorph
		// component was found; otherwise Update retries on later frames.
		if(m_MorDatas[0].i_Chan.Length > 0 && mor )
		{
			b_MorpherInit = true;
		}
		else
		{
			Debug.Log("Morpher init fasle !!!!!");
		}
	}
	#endregion
	/// <summary>
	/// 开头播放一次特效
	/// </summary>
	public void AddEffectAtFirst()
	{
		// The effect is added only when this pet is the current choice and has no child named
		// E_Panda_Light_01 yet, which avoids stacking a second light.
		if(cls_PlayerData.currentChoicePlayer == m_playerID && transform.Find("E_Panda_Light_01") == false)
		{
			GameObject E_Panda_Sky_01 = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01"));	// 加载特效
			E_Panda_Sky_01.transform.parent =  gameObject.transform;
			E_Panda_Sky_01.transform.localPosition = Vector3.up * 0.02f;
			E_Panda_Sky_01.name = "E_Panda_Light_01";
		}
	}
}
