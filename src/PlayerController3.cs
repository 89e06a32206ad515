/*
 * Drives one player character in a networked level, moving it, balancing and dropping its stack of
 * carried food, and keeping remote copies in step with received messages. While the level reports
 * play, Update turns the current control direction into an acceleration, moves and rotates the
 * body, corrects network drift, and plays animation, with input and outgoing control messages
 * handled only for the local player's own animal. Remote characters get their direction, position
 * and velocity from SetControlInfo, and their steering yaw from SetCameraInfo. Food pieces live in
 * an ordered list under a dish object; the last entry is the top of the stack, and every add, drop
 * or destroy works from that end. IntiaPlayerGO and SetPlayerInfo must run before gameplay frames,
 * because Update relies on the model, the animation component and the direction object that they
 * set up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Unity adds these components if they are missing; IntiaPlayerGO fetches cls_Animation, and many
/// methods use rigidbody without checking it.
/// </summary>
[RequireComponent(typeof(cls_Animation), typeof(Rigidbody))]
public class PlayerController3 : cls_Player
{
    
    public float f_y;
	public GameObject m_NameLabelGO;
	public UILabel m_ChatLabel ;   
    private GameObject m_DirectionGO;
    private GameObject[] equipment_Point;
    /// <summary>
    /// Created here so that GetPlayerID and the animalId checks in Update return a value before
    /// SetPlayerInfo replaces this object with the received one.
    /// </summary>
    private MSG_AnimalGameRole m_PlayerInfo = new MSG_AnimalGameRole();
    public GameObject m_footRing;
	
	/// <summary>
	/// It starts at 2 seconds. ControlMessage resets it to 0.5, so after the first send the local
	/// player resends its state about every half second, and also whenever its direction changes.
	/// </summary>
	private float f_PositionCountTime = 2.0f;   //停止运动后确认位置的时间
	
    /// <summary>
    /// Per-frame offset that FixDeltaPosition adds; SetControlInfo computes it.
    /// </summary>
    private Vector3 vec3_SpeedTodelaTimeTarget;

    private Vector3 vec3_origHeadbone;//原始头骨的位置

    /// <summary>
    /// Seconds of drift correction still left. SetControlInfo sets it to 0.5, or to 0 when it snaps
    /// the body.
    /// </summary>
    private float f_timedela;//时间差异纠正
    private Vector3 vec3_transferFrom;//记录开始点
    private Vector3 vec3_transferTTo;//记录终点
    /// <summary>
    /// While true, Update skips input and movement, and LogicTransform moves the body instead.
    /// </summary>
    private bool b_InTransfer = false;//是否在传送过程中

    [HideInInspector]
    public NetworkPlayerBufferManager m_BufferManager;
    /// <summary>
    /// Seconds left on the snatch effect; SnatchHumberCountDownTime counts it down to 0.
    /// </summary>
    [HideInInspector]
    public float f_SnatchHumberTime;
    private GameObject m_SnatchEffect;
    [HideInInspector]
    public Vector3 vec_MyBirthPoint;
    /// <summary>
    /// Prefab used by CreateFoods(int); m_FoodRed is the prefab that ChangeFoodToRed swaps in.
    /// </summary>
    public GameObject m_Food;
    public GameObject m_FoodRed;
    public GameObject m_FoodBlue;
    [HideInInspector]
    public bool b_LockToGoal;

    /// <summary>
    /// Teleport time left. The blend in LogicTransform assumes it counts down from 0.5, which is
    /// where SetBeginTransfer sets it.
    /// </summary>
    private float f_transfer = 0.5f;
	void Awake()
	{
        SetController();
        f_PlayerFallFactor = 0;
        b_PlayerFallDown = false;
        // The buffer manager is added here so it exists before CreateFoods checks for the
        // invisibility buffer and before LetPlayerFallDown or DestroyPlayer clear buffers.
        m_BufferManager = gameObject.AddComponent<NetworkPlayerBufferManager>();
        m_BufferManager.SetNetWorkPlayerComponent(this, LevelManager.GetThis());
	}
	// Use this for initialization
	void Start () 
	{

	}
	    
    // Update is called once per frame
	void Update () 
	{
        // The status is read from the level each frame, and only the matching branch below runs.
        m_GameStatus = LevelManager.GetThis().m_GameStatus;

        if (m_GameStatus == enum_GameStatus.GamePlaying)
        {
            SnatchHumberCountDownTime();

            // This whole pipeline pauses while teleporting, during the 0.8 seconds after a throw,
            // and from a fall until respawn, because those paths clear b_PlayerControl or set
            // b_InTransfer.
            if (b_PlayerControl && !b_InTransfer)
            {
                // Only the local player's own animal reads input and sends messages, and not while
                // UICamera reports its spring UI as shown. Remote characters reach this point with
                // directions set by SetControlInfo.
                if (m_PlayerInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId && !UICamera.IsShowSpringUI())
                {
                    ControlCommand();
                    SendControlMessage();
                }
               
               
                // Acceleration is rebuilt every frame from the current direction, for local and
                // remote characters alike.
                AccelerationLogic();
                
                SendPositionCountTimeLogic();
                
                // Reverses the acceleration just before PlayerMove. For example, "up" gives
                // forward times the factor, which becomes backward.
                if (b_ObjectiveControl)
                {
                    vec_CurAcceleration = -vec_CurAcceleration;
                }
                PlayerMove();

                // Runs after PlayerMove, so the network correction step is added on top of this
                // frame's normal movement.
                FixDeltaPosition();

                PlayerRotation();
                FoodShaking();
                FoodDropping();
                AnimationPlaying();

                if (m_PlayerInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                        SoundPlay();
            }
            // Runs outside the control block, so a teleport keeps going even though b_InTransfer
            // stops control above.
            LogicTransform();

            // Fall tumble: f_PlayerFallFactor grows by the frame time, and the velocity is rotated
            // by the negative yaw into the body's own frame. The model then tips about x by
            // forward speed and about z by negative sideways speed, growing stronger over time.
            if (b_PlayerFallDown)
            {
                f_PlayerFallFactor += Time.deltaTime;
                Vector3 v = Quaternion.AngleAxis(-transform.eulerAngles.y, Vector3.up) * rigidbody.velocity;
                // Worked example: a local forward speed of 4 with a factor of 0.5 adds 4*0.5*0.5 =
                // 1 degree of x tilt in that frame.
                m_PlayerModel.transform.eulerAngles = m_PlayerModel.transform.eulerAngles + new Vector3(v.z * f_PlayerFallFactor * 0.5f, 0, -v.x * f_PlayerFallFactor * 0.5f);
                // Respawn comes once the fall has lasted just over a second, or sooner if the body
                // drops below y = -5. The level's reborn time is passed as the delay.
                if (f_PlayerFallFactor > 1 || transform.position.y < -5)
                {
                    PlayerReplaceToStart(LevelManager.GetCameConfig().rebornTime);
                    b_PlayerFallDown = false;
                    f_PlayerFallFactor = 0;
                }
            }
        }
        else if (m_GameStatus == enum_GameStatus.GameFail)
        {
            // After a loss the body still moves with its last acceleration, but no input is read.
            PlayerMove();
        }
        else if (m_GameStatus == enum_GameStatus.GameWin)
        {
            // On a win the body is stopped and only the animation keeps running.
            rigidbody.velocity = Vector3.zero;

            AnimationPlaying();
        }
        else if (m_GameStatus == enum_GameStatus.GameStop)
        {
            // Pausing sets the animation speed to 0. Nothing here sets it back; other code that
            // plays animations changes the speed.
            m_Animation.AnimationPlaySpeed(0f);
        }
        else if (m_GameStatus == enum_GameStatus.GameCountDownLock)
        {
        }
	}

	public void IntiaPlayerGO(GameObject go)
	{
		// The model becomes a child at zero local offset and rotation, so moving and rotating this
		// object carries the model with it.
		m_PlayerModel = go;
		m_PlayerModel.name = "PlayerModel";
		m_PlayerModel.transform.parent = this.transform;
        m_PlayerModel.transform.localPosition = Vector3.zero;
        m_PlayerModel.transform.localRotation = Quaternion.identity;
        
        m_headMesh = ShopUI.GetHeadMesh(m_PlayerModel);
        m_headBone = ShopUI.GetHeadBone(m_PlayerModel);
        // Keeps the head bone's starting local rotation as Euler angles.
        vec3_origHeadbone = m_headBone.transform.localRotation.eulerAngles;

		m_Animation = gameObject.GetComponent<cls_Animation>();
        m_Animation.Init(m_PlayerModel);
        // Animation starts paused at speed 0 until something sets a speed, such as ThrowFood or
        // LetPlayerFallDown.
        m_Animation.m_AnimationState.speed = 0f;

        // Builds the dish node that holds the food stack under the named prop bone. Stacked pieces
        // rise along the dish's local y axis, and the 90 degree x rotation below sets that axis
        // relative to the bone.
        m_DishFood = new GameObject();
        m_DishFood.name = "Foods";
        m_DishFood.transform.parent = m_PlayerModel.transform.Find("Bip01/Bip01 Prop1/objBox01").transform;
        m_DishFood.transform.localPosition = new Vector3(0, -0.05f, 0);
        m_DishFood.transform.localScale = Vector3.one;
        m_DishFood.transform.localEulerAngles = new Vector3(90, 0, 0);
        



	}


    #region Controller
	/// <summary>
	/// Reads the direction axes from m_StandardDirection, which is the camera-driven direction
	/// object for the local player or the yaw from SetCameraInfo for remote ones. Diagonal cases
	/// add two axes, so their size is about 1.41 times the factor; a factor of 10 gives about 14.1.
	/// </summary>
	void AccelerationLogic()
	{
		// The reset comes first, so any direction value not listed below also gives zero
		// acceleration.
		vec_CurAcceleration = Vector3.zero;
		switch(m_CurrentControlDirect)
		{
			case enum_CONTROLLER_Direct.Control_上:
				vec_CurAcceleration +=  m_StandardDirection.forward * f_AccelerationFactor;
				break;
			case enum_CONTROLLER_Direct.Control_下:
				vec_CurAcceleration -= m_StandardDirection.forward *  f_AccelerationFactor;
				break;
			case enum_CONTROLLER_Direct.Control_左:
				vec_CurAcceleration -= m_StandardDirection.right * f_AccelerationFactor;
				break;
			case enum_CONTROLLER_Direct.Control_右:
				vec_CurAcceleration += m_StandardDirection.right * f_AccelerationFactor;
				break;
			case enum_CONTROLLER_Direct.Control_左上:
				vec_CurAcceleration += m_StandardDirection.forward * f_AccelerationFactor;
				vec_CurAcceleration -= m_StandardDirection.right * f_AccelerationFactor;
				break;
			case enum_CONTROLLER_Direct.Control_左下:
				vec_CurAcceleration -= m_StandardDirection.forward * f_AccelerationFactor;
				vec_CurAcceleration -= m_StandardDirection.right * f_AccelerationFactor;
				break;
			case enum_CONTROLLER_Direct.Control_右下:
				vec_CurAcceleration -= m_StandardDirection.forward * f_AccelerationFactor;
				vec_CurAcceleration += m_StandardDirection.right * f_AccelerationFactor;
				break;
			case enum_CONTROLLER_Direct.Control_右上:
				vec_CurAcceleration += m_StandardDirection.forward * f_AccelerationFactor;
				vec_CurAcceleration += m_StandardDirection.right * f_AccelerationFactor;
				break;
			case enum_CONTROLLER_Direct.Control_空:
				vec_CurAcceleration = Vector3.zero;
				break;
		}
		
			
	}

    //补间动画的逻辑
    void LogicTransform()
    {
        // Returns early when no teleport is running; SetBeginTransfer starts one.
        if (!b_InTransfer)
            return;
        if (f_transfer <= 0)
        {
            // Clamping to 0 makes the final frame land exactly on the target, and it turns off the
            // local player's motion blur.
            f_transfer = 0;
            b_InTransfer = false;
            if (GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                Camera.mainCamera.gameObject.GetComponent<MotionBlur>().enabled = false;
        }
        else
            f_transfer -= Time.deltaTime;
        // With t = f_transfer, the position is from*2t + to*(1 - 2t). At t = 0.5 this gives the
        // start, at t = 0.25 the midpoint, and at t = 0 the target.
        transform.position = vec3_transferFrom * f_transfer * 2 + vec3_transferTTo * (0.5f - f_transfer) * 2;
    }
	void SendPositionCountTimeLogic()
	{
		// All characters count down, but only the local animal sends. ControlMessage resets the
		// timer, which turns this into a half-second resend.
		if(f_PositionCountTime <= 0)
		{
			if(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == GetPlayerID())
			{
				ControlMessage();
			}
		}
		else
			f_PositionCountTime -= Time.deltaTime;
	}
    public void SendControlMessage()
    {
        // Nothing is sent while the current direction still equals m_LastControlDirect. Periodic
        // updates come from SendPositionCountTimeLogic instead.
        if (m_LastControlDirect == m_CurrentControlDirect)
            return;
        ControlMessage();
    }
	void ControlMessage()
    {
        // Resetting here means any send, whether periodic or on a direction change, pushes the
        // next periodic send half a second later.
        f_PositionCountTime = 0.5f;
        MSG_GameControl m = new MSG_GameControl();
        m.id = cls_PlayerData.GetPlayerData().GetMyAnimal().animalId;
        // Only x and z of the position are sent. The receiving SetControlInfo builds its target
        // with y = 0 and uses op and s3 to set direction and velocity.
        m.x = transform.position.x;
        m.z = transform.position.z;
        m.v3.x = vec_CurAcceleration.x;
        m.v3.y = vec_CurAcceleration.y;
        m.v3.z = vec_CurAcceleration.z;
        m.op = ((int)m_CurrentControlDirect);
        m.s3.x = rigidbody.velocity.x;
        m.s3.y = rigidbody.velocity.y;
        m.s3.z = rigidbody.velocity.z;
        // The main camera's yaw goes into the message along with the movement state.
        m.ag = Camera.main.transform.eulerAngles.y;

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageGameControl(m);
    }
    

    //通过减去之前偏差来维持延迟，如果过去延迟时间内受外界物理干扰那么这部分干扰有可能会因为瞬间位置修正而不存在
    public void FixDeltaPosition()
    {
        // Adds the precomputed step each frame until the half second runs out. For example, a 1
        // unit error at 0.02 seconds per frame gives a step of 1/(0.5/0.02) = 0.04, which covers
        // the error in about 25 frames if the frame rate holds.
        if (f_timedela > 0)
        {
            transform.position = transform.position + vec3_SpeedTodelaTimeTarget;
            f_timedela -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Takes pieces off the top of the stack. Callers pass a count no larger than the list size,
    /// since each pass reads the last index. The sound plays only for the local player's own
    /// animal.
    /// </summary>
    public void DropFoods(int i_Num)
    {
        if (m_PlayerInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
            as_DropFood.Play();

        
        for (int i = 0; i < i_Num; i++)
        {
            Transform Node = (Transform)m_FoodsList[m_FoodsList.Count - 1];

            m_FoodsList.RemoveAt(m_FoodsList.Count - 1);


            // Each child of a food node becomes a loose physics piece with gravity and a mass of
            // 0.1, thrown along the direction of travel.
            foreach (Transform item in Node)
            {
                item.gameObject.AddComponent<Rigidbody>();
                item.gameObject.rigidbody.useGravity = true;
                item.gameObject.AddComponent<FoodPiecesController>();
                item.gameObject.rigidbody.mass = 0.1f;
                
                float addForceF = UnityEngine.Random.value;
                // The force is (direction*7 + r,r,r)*3, with r between 0 and 1. Moving along +z
                // with r = 0.5 gives (1.5, 1.5, 22.5).
                item.gameObject.rigidbody.AddForce(((rigidbody.velocity.normalized * 7 + new Vector3(addForceF, addForceF, addForceF)) * 3));
            }
            // Detaching leaves the thrown pieces in the world, so destroying the emptied node does
            // not take them with it.
            Node.DetachChildren();
            
            

            GameObject.Destroy(Node.gameObject);
        }

    }

    /// <summary>
    /// Like DropFoods, this removes from the top, but it destroys nodes outright with no physics or
    /// sound.
    /// </summary>
    void DestoyFoods(int i_Num)
    {
        for (int i = 0; i < i_Num; i++)
        {
            Transform Node = (Transform)m_FoodsList[m_FoodsList.Count - 1];

            m_FoodsList.RemoveAt(m_FoodsList.Count - 1);
            GameObject.Destroy(Node.gameObject);
        }
    }
    /// <summary>
    /// 掉落食物
    /// </summary>
    void FoodDropping()
    {
        // i_SpeedLevel counts how many leading speed thresholds, each scaled by f_BalanceFactor,
        // the current speed exceeds. The loop stops at the first one not exceeded. With thresholds
        // [3, 6, 9], a factor of 1 and speed 7, the level is 2.
        if (m_FoodsList.Count > 0)
        {
            i_SpeedLevel = 0;
            for (int i = 0; i < f_FoodsTiltLevelSpeed.Length; i++)
            {
                if (rigidbody.velocity.magnitude > f_FoodsTiltLevelSpeed[i] * f_BalanceFactor)
                {
                    i_SpeedLevel = i + 1;
                }
                else
                {
                    break;
                }
            }


            // The danger warning is worked out only for the local animal, and only while the speed
            // is below the top level.
            if (m_PlayerInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId && i_SpeedLevel < f_FoodsTiltLevelSpeed.Length)
            {

                //提示框

                int i_SpeedtLevel = 0;
                // Finds the last leading index whose value is still above the stack size. With
                // values [8, 5, 2] and 4 pieces, the index is 1. That index then picks the speed
                // threshold the warning compares against.
                for (int i = 0; i < f_FoodsTiltLevelDepart.Length; i++)
                {
                    if (m_FoodsList.Count < f_FoodsTiltLevelDepart[i])
                    {
                        
                        i_SpeedtLevel = i;
                    }
                    else
                    {
                        break;
                    }
                }

                bool i_LastWillBeFall = b_WillBeFall;
                // f_CloseAlertSpeed acts as a margin, so the warning comes on before the real drop
                // speed is reached.
                if (rigidbody.velocity.magnitude  + f_CloseAlertSpeed > f_FoodsTiltLevelSpeed[i_SpeedtLevel] * f_BalanceFactor)
                {
                    b_WillBeFall = true;
                }
                else
                {
                    b_WillBeFall = false;
                }
                // The UI is told only when the warning flips, not every frame.
                if (i_LastWillBeFall != b_WillBeFall)
                {
                    LevelManager.GetThis().m_PlayingUIComponent.ShowDangerAlert(b_WillBeFall);
                }
            }

            // A drop happens only when the level has just changed to a non-zero value and the
            // stack is larger than the allowed size for that level. For example, at level 2 with
            // an allowed size of 5 and 8 pieces, 3 are dropped.
            if(i_SpeedLevel != 0 && i_SpeedLevel != i_LastSpeedTiltLevel && m_FoodsList.Count > f_FoodsTiltLevelDepart[i_SpeedLevel - 1])
            {
                // Only the local animal, and only with an id above 10000, sends the drop and drops
                // its own food. Other copies follow through the SyncHamburg methods.
                if(m_PlayerInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId && m_PlayerInfo.animalId > 10000)
                {
                    cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageDroppingFood(m_FoodsList.Count - Convert.ToInt32(f_FoodsTiltLevelDepart[i_SpeedLevel-1]));
                    DropFoods(m_FoodsList.Count - Convert.ToInt32(f_FoodsTiltLevelDepart[i_SpeedLevel-1]));
                }

                if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_积分模式 && cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == GetPlayerID())
                {
                    GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI").GetComponent<NetWorkPlayingUI>().Showm_Announcement2(UnityEngine.Random.Range(0, 2) == 0 ? "糟糕汉堡掉了，快去寻找新刷新的汉堡" : "喂！看着点，照你这掉法会输的！");
                }
            }

            // Storing the level means each drop fires once per level change, not every frame at
            // that speed.
            i_LastSpeedTiltLevel = i_SpeedLevel;
        }
        
    }

    /// <summary>
    /// Moves every carried piece under a new carrier object at the dish position and empties the
    /// list. TransObjectController then takes the carrier to the target.
    /// </summary>
    public void ThrowFood(GameObject target)
    {
        GameObject go = new GameObject();
        go.transform.position = m_DishFood.transform.position;
        for (int i = 0; i < m_FoodsList.Count; i++)
        {
            ((Transform)m_FoodsList[i]).parent = go.transform;
        }
        m_FoodsList.Clear();
        go.AddComponent<TransObjectController>();
        go.GetComponent<TransObjectController>().SetTarget(target);


        b_PlayerControl = false;

        rigidbody.velocity = Vector3.zero;

        // The model faces the target, and the tilt is then removed so only the yaw changes.
        m_PlayerModel.transform.LookAt(target.transform.position);
        m_PlayerModel.transform.eulerAngles =new Vector3 (0,m_PlayerModel.transform.eulerAngles.y,0);
        
        m_Animation.play("throw",WrapMode.Once);
        m_Animation.AnimationPlaySpeed (1);
        // Invoke finds the method by name, so renaming DelayPlayerCanController breaks the control
        // restore after 0.8 seconds.
        Invoke("DelayPlayerCanController", 0.8f);
    }
    void DelayPlayerCanController()
    {
        b_PlayerControl = true;
    }

    void SnatchHumberCountDownTime()
    {
        // Runs every playing frame and clamps at 0. Once the time runs out the effect is
        // destroyed, and the null check below stops a second destroy.
        f_SnatchHumberTime -= Time.deltaTime;
        if (f_SnatchHumberTime <= 0)
        {
            f_SnatchHumberTime = 0;
            if (m_SnatchEffect != null)
            {
                GameObject.DestroyImmediate(m_SnatchEffect);
            }
        }
    }

    public void BeginSnatchHumber()
    {
        // Each call resets the time to 20 seconds, but the effect is created only once and placed
        // 1.5 up and 0.5 forward.
        f_SnatchHumberTime = 20;
        if (m_SnatchEffect == null)
        {
            m_SnatchEffect = GlobalController.GetThis().InstantiateObject("Pr_SnatchEffect");
            m_SnatchEffect.transform.parent = transform;


            m_SnatchEffect.transform.localPosition = new Vector3(0, 1.5f, 0.5f);


        }
        
    }

    public void PlayerReplaceToStart(float delayTime=0)
    {
        ArrayList Items = new ArrayList();
        // Collects the first child of each equipment point plus five named model parts for
        // Effect_Flashing. Those named children must exist, since each Find result is used without
        // a check.
        GameObject[] equipment_Point = ShopUI.GetEquipPoints(m_PlayerModel);

        for (int i = 0; i < equipment_Point.Length; i++)
        {
            if (equipment_Point[i].transform.childCount > 0 && ((bool)equipment_Point[i].transform.GetChild(0)))
                Items.Add(equipment_Point[i].transform.GetChild(0).gameObject);
        }

        Items.Add(m_PlayerModel.transform.Find("Ca_Panda_Body_01").gameObject);
        Items.Add(m_PlayerModel.transform.Find("Ca_Panda_Head_01").gameObject);
        Items.Add(m_PlayerModel.transform.Find("yanzhu03_Ca_Mario_01").gameObject);
        Items.Add(m_PlayerModel.transform.Find("Ca_Mario_01_yanzhu02").gameObject);
        Items.Add(m_PlayerModel.transform.Find("Bip01/Bip01 Prop1/objBox01").gameObject);
        gameObject.AddComponent<Effect_Flashing>();
        gameObject.GetComponent<Effect_Flashing>().Init(Items);
        rigidbody.velocity = Vector3.zero;
        // Position, rotation, collider, fall state and control are all reset, undoing what
        // LetPlayerFallDown changed.
        transform.position = vec_MyBirthPoint;
        this.transform.eulerAngles = Vector3.zero;
        this.collider.enabled = true;
        b_PlayerFallDown = false;
        b_PlayerControl = true;
        // With a delay, the object is deactivated, which also stops Update, and the local player
        // is shown the rebirth UI with that delay.
        if (delayTime != 0)
        {
            gameObject.SetActive(false);
            if(GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI").GetComponent<NetWorkPlayingUI>().ShowRebormConfirmUI(delayTime);
        }
    }

    public void CreateFoods(int[] idArray)
    {
        // True when the invisibility buffer is active; new pieces then get the changed shader
        // below.
        bool isInvisible = m_BufferManager.CheckBufferTypeExist(enum_CharaterBufferType.隐形) > 0 ? true : false;
        int initIndex = m_FoodsList.Count;
        // If the dish reference has been lost, it is looked up again by its path.
        if (m_DishFood == null || m_DishFood == false)
        {
            m_DishFood = transform.Find("Bip01/Bip01 Prop1/objBox01/Foods").gameObject;
        }
        float i_hight = 0;
        // The new pieces start at the summed f_hight of the existing stack. With heights 0.2 and
        // 0.3, the first new piece sits at 0.5.
        for (int c=0;c<m_FoodsList.Count;c++)
        {
            i_hight += ((Transform)m_FoodsList[c]).GetComponent<cls_Food>().f_hight;
        }

        for (int i = initIndex; i < initIndex + idArray.Length; i++)
        {

                
            // Each id picks a prefab by name. A missing one is logged and skipped, so the list can
            // grow by fewer than the number of ids.
            UnityEngine.Object resource = Resources.Load("Prefabs/Food/Sp_Food_Hamburg_" + idArray[i - initIndex]);
            if(resource == null)
            {
                Debug.LogError("error" + idArray[i - initIndex]);
                continue;
            }
            GameObject go= (GameObject)Instantiate(resource, Vector3.zero, Quaternion.identity);
            
            // Scaled by the body's x scale, so the food matches the character's size.
            go.transform.localScale *= transform.localScale.x;
            go.transform.parent = m_DishFood.transform;
            go.transform.localRotation = Quaternion.identity;
            // Gives the inner mesh a random spin about its vertical axis so the stack looks
            // varied.
            go.transform.GetChild(0).localRotation = Quaternion.EulerAngles(0,UnityEngine.Random.Range(0f,360f),0);
            go.transform.localPosition = new Vector3(0, i_hight, 0);
            i_hight += go.GetComponent<cls_Food>().f_hight;
            go.name = "temp_Food" + i;
            
            m_FoodsList.Add(go.transform);

            if (isInvisible)
            {
                // Passes 0.1 for the local player's own animal and 0 for others to the shader
                // change.
                float f = 0;
                if (m_PlayerInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                    f = 0.1f;
                foreach (Transform item in go.transform.GetChild(0))
                {
                    cls_ChangeShader.ChangeShader(item.gameObject, 2, f);
                }
            }
        }
    }

    public void CreateFoods(int i_Num)
    {
        int initIndex = m_FoodsList.Count;
        if (m_DishFood == null || m_DishFood == false)
        {
            m_DishFood = transform.Find("Bip01/Bip01 Prop1/objBox01/Foods").gameObject;
        }

        for (int i = initIndex; i < initIndex + i_Num; i++)
        {
            GameObject go = (GameObject)Instantiate(m_Food, Vector3.zero, Quaternion.identity);
            go.transform.localScale *= transform.localScale.x;
            go.transform.parent = m_DishFood.transform;
            go.transform.localRotation = Quaternion.identity;
            // Unlike the id-based overload, spacing here is a flat 0.1 per list index. With 3
            // existing pieces, the new one sits at y = 0.3.
            go.transform.localPosition = new Vector3(0, 0.1f * i, 0);
            go.name = "temp_Food" + i;

            m_FoodsList.Add(go.transform);
        }
    }


    public void ChangeFoodToRed(int index)
    {
        // An index of -1 or one past the end is ignored, which lets callers pass "no red piece".
        if (index == -1 || index >= m_FoodsList.Count)
            return;
        Transform node = (Transform)m_FoodsList[index];
        
        GameObject go = (GameObject)Instantiate(m_FoodRed, Vector3.zero, Quaternion.identity);
        go.transform.parent = m_DishFood.transform;
        // The red copy takes the old piece's local scale, rotation and position, and the list slot
        // is swapped before the old object is destroyed.
        go.transform.localScale = node.localScale;
        go.transform.localRotation = node.localRotation;
        go.transform.localPosition = node.localPosition;

        m_FoodsList[index] = go.transform;

        GameObject.DestroyImmediate(node.gameObject);
        
    }

    public void DestroyHead()
    {
        Destroy(m_headMesh);
    }

    public void LetPlayerFallDown()
    {

        // A fall throws off all food and plays a looping jump at normal speed.
        if (m_FoodsList.Count > 0)
        {
            DropFoods(m_FoodsList.Count);
            m_Animation.play("jump", WrapMode.Loop);

            m_Animation.m_AnimationState.speed = 1;
        }
        b_PlayerControl = false;

        b_PlayerFallDown = true;
        
        // The impulse is scaled by mass, so the upward velocity change is always 5 units per
        // second whatever the mass is.
        rigidbody.AddForce(Vector3.up * rigidbody.mass * 5f , ForceMode.Impulse);

        // With the collider off the body falls through the level. Update then tumbles it until
        // PlayerReplaceToStart turns the collider back on.
        collider.enabled = false;

        m_BufferManager.RemoveAllBuffer();
    }
    #endregion

    public IEnumerator ShowChatMsg(string chatMessage)
    {
        // A non-empty label means an earlier message is still showing. Runs started by this name
        // are stopped so they can't clear the new text early.
        if (!string.IsNullOrEmpty(m_ChatLabel.text))
        {
            this.StopCoroutine("ShowChatMsg");
            m_ChatLabel.text = string.Empty;
        }
        m_ChatLabel.text = chatMessage;

        // The message stays for 3 seconds and then clears.
        yield return new WaitForSeconds(3);
        m_ChatLabel.text = string.Empty;
    }
    
    public void SetBeginSnatchHumber(float lastTime)
    {
        // Sets the remaining time without creating the effect; only BeginSnatchHumber creates it.
        f_SnatchHumberTime = lastTime;
    }

    /// <summary>
    /// Starts a 0.5 second teleport from the current position to the target. Velocity is zeroed so
    /// physics doesn't fight the blend, and the tail effect is removed after 1.5 seconds.
    /// </summary>
    public void SetBeginTransfer(Vector3 target)
    {
        b_InTransfer = true;
        vec3_transferTTo = target;
        vec3_transferFrom = transform.position;
        rigidbody.velocity = Vector3.zero;
        f_transfer = 0.5f;
        if (GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
            Camera.mainCamera.gameObject.GetComponent<MotionBlur>().enabled = true;

        GameObject go = Instantiate(Resources.Load("Prefabs/Effect/E_Tail")) as GameObject;
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(0, 0.5f, 0);
        Destroy(go, 1.5f);
    }
	public void SetPlayerInfo(MSG_AnimalGameRole animalInfo,enum_NetGameMode netGameMode)
	{
		SetPlayerInfo(animalInfo);

        // In team mode, seats above 3 get a blue label and a 270 degree model yaw, while the other
        // seats face the opposite way. The same split drives GetIsBlueTeam.
        if (netGameMode == enum_NetGameMode.MODE_组队模式 && animalInfo.deskStation > 3)
        {
            m_NameLabelGO.GetComponent<UILabel>().color = new Color(0, 0.65f, 1);
            m_PlayerModel.transform.rotation = Quaternion.Euler(new Vector3(0,270,0));
        }
        else if(netGameMode == enum_NetGameMode.MODE_组队模式 && animalInfo.deskStation <= 3)
        {
            m_PlayerModel.transform.rotation = Quaternion.Euler(new Vector3(0, -270, 0));
        }
        else if(netGameMode == enum_NetGameMode.MODE_同屏双人 && cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == GetPlayerID())
        {
            m_NameLabelGO.GetComponent<UILabel>().color = new Color(0.94f, 0.78f, 0);
            // In same-screen two-player mode, the local animal's model faces the world origin.
            m_PlayerModel.transform.forward = Vector3.zero - transform.position;
        }
	}

	public void SetPlayerInfo(MSG_AnimalGameRole animalInfo)
	{
        print("SetPlayerInfo: " + animalInfo.account);
        m_PlayerInfo = animalInfo;
        m_NameLabelGO.GetComponent<cls_ShowNameLabel>().SetPlayer(gameObject);
		m_NameLabelGO.GetComponent<UILabel>().text = animalInfo.name;
        // The direction object is created only once. For the local animal the camera controller
        // receives it, and a foot ring effect is attached.
        if (m_DirectionGO == null)
        {
            m_DirectionGO = new GameObject();
            m_DirectionGO.name = "LevelDirection_" + animalInfo.animalId;
            m_StandardDirection = m_DirectionGO.transform;
            if (animalInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
            {
                Camera.mainCamera.GetComponent<CameraController>().SetLevelDirectionGO(m_DirectionGO);

                m_footRing = (GameObject)Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01")) as GameObject;
                m_footRing.transform.parent = transform;
                m_footRing.transform.localPosition = new Vector3(0, 0.1f, 0);
                m_footRing.transform.localScale = Vector3.one;
            }
            
        }

        Hashtable shopCommodityHashTable = ShopUI.GetShopPropHashTable();
        // Equipment bonuses are applied only when the player has equips and the shop table has
        // entries.
        if (animalInfo.equips != null && shopCommodityHashTable!=null && shopCommodityHashTable.Count > 0)
        {
            this.SetEquipProperty(animalInfo.equips, shopCommodityHashTable);
        }
    }

    public MSG_AnimalGameRole GetPlayerInfo()
	{
		return m_PlayerInfo;
	}




    /// <summary>
    /// Adds each equipped item's bonuses to the current values, so each call stacks them again.
    /// Zero ids, unknown items and unlisted property keys are skipped. Two items with +0.5 balance
    /// each add 1.0.
    /// </summary>
    void SetEquipProperty(int[] equips, Hashtable shopCommodityHashTable)
    {
        for (int i = 0; i < equips.Length; i++)
        {

            if (equips[i] != 0)
            {
				MSG_Commodity msg_Commodity = shopCommodityHashTable[equips[i]] as MSG_Commodity;
                if (msg_Commodity != null && msg_Commodity.propExpress != null && msg_Commodity.propExpress.ap != null)

                {
                    for (int j = 0; j < msg_Commodity.propExpress.ap.Count; j++)
                    {
                        switch ((EquipPropertyID)msg_Commodity.propExpress.ap[j].k)
                        {
                            case EquipPropertyID.PROPERTY_加速度:
                                f_AccelerationFactor += msg_Commodity.propExpress.ap[j].v;
                                break;
                            case EquipPropertyID.PROPERTY_平衡度:
                                f_BalanceFactor += msg_Commodity.propExpress.ap[j].v;
                                break;
                            case EquipPropertyID.PROPERTY_速度最大值:
                                f_MaxSpeed += msg_Commodity.propExpress.ap[j].v;
                                break;
                            case EquipPropertyID.PROPERTY_质量:
                                rigidbody.mass += msg_Commodity.propExpress.ap[j].v;
                                break;
                        }
                    }
                }

            }
        }
    }

	public bool GetIsInTransfer()
	{
		return b_InTransfer;
	}

    public void SetControlInfo(MSG_GameControl gameControl)
    {
        // Messages about the local animal are ignored. For ids of 10000 and up, direction,
        // position and velocity are applied; for lower ids only the direction is applied.
        if (gameControl.id != cls_PlayerData.GetPlayerData().GetMyAnimal().animalId && gameControl.id >= 10000)
        {
            m_CurrentControlDirect = (enum_CONTROLLER_Direct)gameControl.op;

            Vector3 positionVector = new Vector3(gameControl.x, 0, gameControl.z);
            float distance = Vector3.Distance(transform.position, positionVector);

            // An error above 10 units snaps the body at once and cancels any running correction.
            // Smaller errors are spread over 0.5 seconds by FixDeltaPosition.
            if (distance > 10)
            {
                f_timedela = 0;
                transform.position = positionVector;
            }
            else
            {
                f_timedela = 0.5f;
                // The step is the error divided by the expected number of frames. A 2 unit error
                // at 0.016 seconds per frame gives 0.5/0.016 = 31.25 frames, or about 0.064 per
                // frame.
                vec3_SpeedTodelaTimeTarget = (positionVector - transform.position) / (f_timedela / Time.deltaTime);

            }


            // The sender's velocity replaces the local physics velocity directly.
            rigidbody.velocity = new Vector3(gameControl.s3.x, gameControl.s3.y, gameControl.s3.z);
            
        }
        else if (gameControl.id != cls_PlayerData.GetPlayerData().GetMyAnimal().animalId && gameControl.id < 10000)
        {
            m_CurrentControlDirect = (enum_CONTROLLER_Direct)gameControl.op;
        }
    }
    public void SetCameraInfo(MSG_CameraControl cameraControl)
    {
        if (cameraControl.id == 10021)
        {
            Debug.LogError("813ffffffffffffffffffffff:   " + cameraControl.ag);
        }
        // For remote characters, the received camera yaw becomes the steering direction that
        // AccelerationLogic uses.
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId != cameraControl.id)
        {
            if (m_DirectionGO == null)
            {
                m_DirectionGO = new GameObject();
                m_DirectionGO.name = "LevelDirection_" + cameraControl.id;
            }
            m_DirectionGO.transform.eulerAngles = new Vector3(0, cameraControl.ag, 0);
            m_StandardDirection = m_DirectionGO.transform;
        }

    }

    public void DestroyPlayer()
	{
        // The direction object is its own scene object, so it is destroyed separately before this
        // object.
        m_BufferManager.RemoveAllBuffer();
		if(m_StandardDirection != null)
			Destroy(m_StandardDirection.gameObject);
		Destroy(gameObject);
	}

    public void SendGetPropMessage(int i_ID)
    {
        // Only the local animal reports prop pickups to the server.
        if (m_PlayerInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
        {
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageGamePlayerGetProp(i_ID);
        }
    }

    #region 属性获得

    public int GetPlayerID()
    {
        return m_PlayerInfo.animalId;
    }
    public string GetPlayerNickName()
    {
        return m_PlayerInfo.name;
    }
    public bool GetIsBlueTeam()
    {
        // Seats above 3 count as blue, matching the blue label in SetPlayerInfo.
        return m_PlayerInfo.deskStation > 3 ? true : false;
    }

    public void SyncHamburg(List<int> humbID)
    {
        // Only the count is compared, not the ids already held. Missing pieces are built from the
        // tail of the list, so holding 2 with 5 ids creates ids 2 to 4. Extra pieces are thrown
        // off with physics.
        if (humbID == null)
            return;
        if (m_FoodsList.Count < humbID.Count)
        {
            int[] humbArray = new int[humbID.Count - m_FoodsList.Count];
            for (int i = m_FoodsList.Count; i < humbID.Count; i++)
                humbArray[i - m_FoodsList.Count] = humbID[i];

            CreateFoods(humbArray);
        }
        else if (m_FoodsList.Count > humbID.Count)
        {
            DropFoods(m_FoodsList.Count - humbID.Count);
        }
    }

    public void SyncHamburg(int num , int redHumIndex)
    {
        // When growing, the given index is turned red after the new pieces are made; -1 turns none
        // red.
        if (m_FoodsList.Count < num)
        {
            CreateFoods(num - m_FoodsList.Count);
            ChangeFoodToRed(redHumIndex);
        }
        else if (m_FoodsList.Count > num)
        {
            DropFoods(m_FoodsList.Count - num);
        }
    }

    /// <summary>
    /// Same as the count-based sync, except extra pieces are destroyed silently instead of thrown.
    /// </summary>
    public void SyncHamburgEX(int num)
    {
        if (m_FoodsList.Count < num)
        {
            CreateFoods(num - m_FoodsList.Count);
        }
        else if (m_FoodsList.Count > num)
        {
            DestoyFoods(m_FoodsList.Count - num);
        }
    }
    public void AddHumburg(bool ir)
    {
        CreateFoods(1);
        // The new piece is always on top, so the red swap targets the last index.
        if(ir)
            ChangeFoodToRed(m_FoodsList.Count-1);
    }
    public void AddHumburg(int hid)
    {
        CreateFoods(new int[1] { hid });
    }
    public void ReduceHumburg()
    {
        // Removes the top piece silently, and does nothing on an empty stack.
        if (m_FoodsList != null && m_FoodsList.Count > 0)
            DestoyFoods(1);
    }


    public void SyncHamburgEXRed(int num)
    {
        if (m_FoodsList.Count < num)
        {
            CreateFoods(num - m_FoodsList.Count);
            // When growing, only the new top piece becomes red.
            ChangeFoodToRed(m_FoodsList.Count -1);
        }
        else if (m_FoodsList.Count > num)
        {
            DestoyFoods(m_FoodsList.Count - num);
        }
    }


    public Transform GetLevelDirection()
    {
        // This is null until SetPlayerInfo or SetCameraInfo creates the direction object.
        return m_StandardDirection;
    }
    #endregion
}
