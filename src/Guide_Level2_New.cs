/*
 * Drives a tutorial level in which the player moves the character with the virtual stick, speeds
 * up past a threshold, and brakes by pushing the opposite way. SetAndShowStep stores the step and
 * runs that step's one-time setup in ShowStepVirtualStick. StepShowing is expected once per frame;
 * it runs StepShowingVirtualStick, which animates the hint hand and tests the step's exit
 * condition. Steps 0, 2 and 3 each lead to step 1, and step 1 leads to 2, 3 or 4. Step 4 either
 * hands over to the hall guide or moves to step 100, which wins the level. The per-frame delta is
 * measured in real time, so hints and input timers keep running while step 2 sets Time.timeScale
 * to 0.
 */
using UnityEngine;

public class Guide_Level2_New : NewGuideManager
{
    /*===================常量===================*/
    private const float f_PassControlTime = 0.01f;      // 判定完成移动速度操作的判定时间。
    /// <summary>
    /// In step 1, a speed above this value pauses the game and moves the guide to the braking step
    /// 2.
    /// </summary>
    private const float f_SpeedLimit = 4.5f;    // 判定完成让熊猫加速的快慢阈值。
    /// <summary>
    /// Step 1 jumps to step 3 once the speed has stayed under 0.1 for longer than this many
    /// seconds.
    /// </summary>
    private const float f_PlayerMaxStandingTime = 1.0f; // 允许刹车后松手伸长的时间。
    /*===================常量===================*/
    /*===================参数===================*/
    private float f_CurTransitionTime;      // 当前转变状态的时间。
    /// <summary>
    /// After the hand finishes its move it holds in place for this long before snapping back, so
    /// one hint cycle lasts about 1.0 + 1.5 = 2.5 seconds.
    /// </summary>
    private float f_MaxTransitionTime = 1.5f;// 最大转变状态的过渡时间。
    private float f_CurRepeatlyDeltaTime;   // 当前重复动作的时间。
    private float f_MaxRepeatlyDeltaTime = 1.0f;// 最大重复动作的时间。
    private float f_CurFactor;              // 当前偏移系数
    /// <summary>
    /// The offset grows linearly from 0 to this value over f_MaxRepeatlyDeltaTime; for example, 0.4
    /// s into a cycle gives 35 * 0.4 / 1.0 = 14 units.
    /// </summary>
    private float f_MaxFactor = 35.0f;    // 最大偏移系数，用来调整手指移动的范围。

    /// <summary>
    /// It starts at 2, so the first hint points up; ShowDirectionAnimate does nothing for values
    /// outside 0 to 3.
    /// </summary>
    private int i_DirectType = 2;    // 判断当前手指的移动方向,0左1右2上3下。

    private SinglePlayerController m_Player;    // 获取控制脚本。
    private UI_NewGuide m_UI;           // 获取UV控制脚本。

    /// <summary>
    /// Found by name in Init; its forward and right axes are the reference frame for
    /// CalculateCurAntiDirection.
    /// </summary>
    private Transform m_StandardDirection;      // 根据物体方向判断输入

    /// <summary>
    /// Step 1 moves on to step 4 once its timer passes this value, whatever the player does.
    /// </summary>
    private float f_MaxStayMovingTime = 5.0f;   // 保持运动的最大时间
    private float f_CurStayMovingTime;          // 当前保持运动的时间。
    private GameObject m_Effect;                // Tip特效KO。

    // 重复用的时间间隔。（注意保留重复引用Time.deltaTime的习惯。）
    private float deltaTime;
    /// <summary>
    /// Holds the real-time stamp of the previous StepShowing call and is seeded in Init.
    /// </summary>
    private float f_LastFrameTime;
    private float f_PlayerStandingTime;     // 玩家停止运动的时间。
    /*===================参数===================*/
    public override void Init(SinglePlayerController player, UI_NewGuide ui)
    {
        // Init must run before any step logic, because the b_Init flag set below gates
        // StepShowingVirtualStick and every step uses the player and UI stored here.
        this.m_Player = player;
        this.m_UI = ui;

        this.m_Player.b_FoodDrop = false;   // 禁止食物掉落。

        // GameObject.Find returns null when no object with this name exists, and reading
        // .transform on that result throws.
        this.m_StandardDirection = GameObject.Find("LevelDirection").transform;

        this.m_Player.b_WalkSlowDown = true;        // 修改为慢速行走，单机模式会根据b_WalkSlowDown设置的值重新计算相应的速度。
        this.m_Player.b_SetAccerationZero = true;   // 开启无加速度模式，单机模式会先设置玩家的加速度为0，然后计算相应的速度，最后再赋予玩家。

        // The effect is created without a parent, so the local position set next is also its world
        // position.
        this.m_Effect = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01"));
        this.m_Effect.transform.localPosition = new Vector3(-7.11f, 0.0f, 8.89f);

        Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = false;  // 禁用触碰式摄像机旋转

        this.b_Init = true;
        // The stamp is taken last, so the first delta in StepShowing is measured from the end of
        // Init.
        this.f_LastFrameTime = Time.realtimeSinceStartup;
    }
    public override void SetAndShowStep(int i)
    {
        // Every step change goes through here, so the camera rotation lock is reapplied and the
        // step's setup runs at once; a setup may call this again, as step 4 does for step 100.
        this.i_Step = i;
        Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = false;  // 禁用触碰式摄像机旋转
        this.ShowStepVirtualStick();
    }
    public override void StepShowing()
    {
        // 重复用的时间间隔。（注意保留重复引用Time.deltaTime的习惯。）
        this.deltaTime = Time.realtimeSinceStartup - this.f_LastFrameTime;
        this.f_LastFrameTime = Time.realtimeSinceStartup;
        this.StepShowingVirtualStick();
    }
    public void ShowStepVirtualStick()
    {
        // This runs only on entry to a step; the matching per-frame checks are in
        // StepShowingVirtualStick. A step value without a case here does nothing.
        switch (this.i_Step)
        {
            #region 0.事先准备
            case 0:
                {
                    SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(false);
                    this.m_UI.go_Pad.SetActive(true);
                    this.m_UI.go_Hand02.SetActive(true);
                    this.m_UI.go_Hand05.SetActive(true);
                    this.m_UI.SetTextNewGuide("按住屏幕左下角摇杆任意方向全速移动熊猫");
                    this.m_UI.go_VirtualStick.SetActive(true);
                    this.m_UI.go_VirtualBg.SetActive(true);
                    // Zeroing the velocity and clearing all four move flags keeps the character
                    // still until step 1 hands over control.
                    this.m_Player.rigidbody.velocity = Vector3.zero;    // 速度归零
                    this.m_Player.b_GoForward = false;  // 禁止前后左右移动。
                    this.m_Player.b_GoLeft = false;
                    this.m_Player.b_GoRight = false;
                    this.m_Player.b_GoBack = false;
                }
                break;
            #endregion

            #region 1.加速移动
            case 1:     // 加速运动
                {
                    this.m_UI.SetTextNewGuide("不超过汉堡掉落的速度，保持移动状态5秒钟");
                    // f_LastTime is the input timer of steps 0, 2 and 3. Step 3 does not clear it
                    // on entry and relies on this reset, because step 1 never adds to it.
                    this.f_LastTime = 0;

                    this.m_UI.ResetAllUI();
                    // Undoes the pause that step 2 sets.
                    Time.timeScale = 1;

                    // Every entry to step 1, including the returns from steps 2 and 3, restarts
                    // both the five-second limit and the standing timer.
                    this.f_CurStayMovingTime = 0;   // 重置当前保持移动时间
                    this.f_PlayerStandingTime = 0;

                    this.m_Player.b_PlayerControl = true;
                    // 允许玩家全方位移动
                    this.m_Player.b_GoForward = true;
                    this.m_Player.b_GoLeft = true;
                    this.m_Player.b_GoRight = true;
                    this.m_Player.b_GoBack = true;
                }
                break;
            #endregion

            #region 2.反方向减速
            case 2:
                {
                    this.m_UI.SetTextNewGuide("汉堡就要掉落了，向反方向移动来减速，这是保持平衡的要诀");   // 用以表明如何让熊猫减速。

                    // Pauses the game while the braking hint is shown; StepShowing still advances
                    // through the real-time delta.
                    Time.timeScale = 0;

                    // This must be read before the velocity is changed below. The result also
                    // steers ShowDirectionAnimate, which this step calls without randomising.
                    this.i_DirectType = this.CalculateCurAntiDirection(this.m_Player.rigidbody.velocity);  // 获取当前速度反方向的方向标识。

                    // Step 2 is entered from step 1 only when the speed exceeds 4.5, so the
                    // magnitude stays positive; for example, a speed of 5.0 becomes 4.7 in the
                    // same direction.
                    this.m_Player.rigidbody.velocity = this.m_Player.rigidbody.velocity - this.m_Player.rigidbody.velocity.normalized * 0.3f;   // 修改速度矢量的大小但是不改变方向。这样可以让引导起来更方便，而不用从减速开始引导。
                    this.f_LastTime = 0;

                    this.m_Player.b_GoForward = false;  // 禁止前后左右移动。
                    this.m_Player.b_GoLeft = false;
                    this.m_Player.b_GoRight = false;
                    this.m_Player.b_GoBack = false;

                    this.m_UI.go_VirtualStick.SetActive(true);
                    this.m_UI.go_VirtualBg.SetActive(true);
                    this.m_UI.go_Pad.SetActive(true);
                    this.m_UI.go_Hand02.SetActive(true);
                    this.m_UI.go_Hand05.SetActive(true);
                }
                break; 
            #endregion

            #region 3.恢复平衡的入口：保持平衡

            case 3:
                {
                    this.m_UI.go_Pad.SetActive(true);
                    this.m_UI.go_Hand02.SetActive(true);
                    this.m_UI.go_Hand05.SetActive(true);
                    this.m_UI.SetTextNewGuide("在运动中保持平衡，需要我们先任意方向加速移动熊猫");
                    this.m_UI.go_VirtualStick.SetActive(true);  // 在线性教学模式中有游戏暂停时指引，因此将这部分代码提前。否则导致Pad指引不正确。
                    this.m_UI.go_VirtualBg.SetActive(true);
                }
                break;
            #endregion

            #region 4.进入其它关卡引导
            case 4:
                {
                    // Hands over to the hall guide only when the new-player flag is on and the
                    // global guide step is 109; every other case finishes the level through step
                    // 100.
                    this.m_UI.ResetAllUI();
                    this.m_UI.SetTextNewGuide(string.Empty);

                    if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep == 109)
                    {
                        // If the component is missing from the UI's parent, an error is logged,
                        // but the guide is still marked done with 1 below.
                        if (SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>())
                            SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
                        else
                            Debug.LogError("New Guide Manager Not Found ! Info kjt . ");

                        SingleModeManager.GetThis().GetGameLoginc().SetNewGuideDone(1);
                    }
                    else
                        this.SetAndShowStep(100);
                }
                break;
            #endregion

            case 100:
                {
                    this.m_UI.SetTextNewGuide(string.Empty);
                    // Prepares the win, removes all food and triggers GameWin, then hides four
                    // detail panels of the win screen.
                    m_Player.WinPrepare();
                    m_Player.DeleteAllFood();
                    SingleModeManager.GetThis().GetGameLoginc().GameWin();
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_WinInfoBg.SetActive(false);
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinExp.SetActive(false);
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinIntegral.SetActive(false);
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinTime.SetActive(false);
                }
                break;
        }
    }
    public void StepShowingVirtualStick()
    {
        // No per-frame work happens until Init has set b_Init and b_Begin is true.
        if (this.b_Init)
        {
            if (this.b_Begin)
            {
                switch (this.i_Step)
                {
                    #region 0.事先准备
                    case 0:
                        {
                            // 根据类型，改变手指的方向。
                            this.ShowDirectionAnimate(true);

                            // Any direction other than Control_空 counts. This step adds
                            // Time.deltaTime, so its timer only advances while the game is not
                            // paused.
                            if (this.m_Player.m_CurrentControlDirect != enum_CONTROLLER_Direct.Control_空)
                                this.f_LastTime += Time.deltaTime;
                            if (this.f_LastTime > Guide_Level2_New.f_PassControlTime)
                            {
                                // Clears the hand-animation timer before leaving the step.
                                this.f_CurRepeatlyDeltaTime = 0;
                                this.SetAndShowStep(1);  // 判断完成移动操作后，提示玩家需要加速行走。
                            }
                        }
                        break;
                    #endregion

                    #region 1.加速移动
                    case 1:
                        {
                            // The checks below are not exclusive; if more than one fires in a
                            // single call, the last SetAndShowStep decides the step.
                            if (this.m_Player.rigidbody.velocity.magnitude > Guide_Level2_New.f_SpeedLimit)
                                this.SetAndShowStep(2);  // 判断玩家已经加速，引导玩家减速运动。

                            // 刹车后伸长，解决播出问题！ (2013/9/2 15:19:16)
                            if (this.m_Player.rigidbody.velocity.magnitude < 0.1f)
                            {
                                // Counts only consecutive slow frames, because any faster frame
                                // resets it in the else branch; at 60 fps, 61 frames under 0.1
                                // trigger step 3.
                                this.f_PlayerStandingTime += Time.deltaTime;

                                if (this.f_PlayerStandingTime > Guide_Level2_New.f_PlayerMaxStandingTime)
                                    this.SetAndShowStep(3);
                            }
                            else
                                this.f_PlayerStandingTime = 0;

                            // 强制出口
                            this.f_CurStayMovingTime += Time.deltaTime;   // 当前保持移动时间

                            // This runs on every frame of step 1 regardless of the checks above,
                            // so after 5 seconds in step 1 the guide moves to step 4.
                            if(this.f_CurStayMovingTime > this.f_MaxStayMovingTime)
                                this.SetAndShowStep(4);
                        }
                        break;
                    #endregion

                    #region 2.反方向减速
                    case 2:
                        {
                            // 根据类型，改变手指的方向。
                            this.ShowDirectionAnimate();

                            // 判断玩家是否完成引导要求的操作。
                            switch (this.i_DirectType)
                            {
                                // Only the direction opposite the velocity, chosen on entry to
                                // step 2, fills the timer. Other directions are ignored and do not
                                // reset it.
                                case 0:// 左
                                    {
                                        if (this.m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左)
                                            this.f_LastTime += deltaTime;
                                    }
                                    break;
                                case 1:// 右
                                    {
                                        if (this.m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右)
                                            this.f_LastTime += deltaTime;
                                    }
                                    break;
                                case 2:// 上
                                    {
                                        if (this.m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_上)
                                            this.f_LastTime += deltaTime;
                                    }
                                    break;
                                case 3:// 下
                                    {
                                        if (this.m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_下)
                                            this.f_LastTime += deltaTime;
                                    }
                                    break;
                            }

                            // With the real-time delta, one matching frame usually passes 0.01 s;
                            // step 1 then restores the time scale and movement.
                            if (this.f_LastTime > Guide_Level2_New.f_PassControlTime)
                            {
                                this.f_CurRepeatlyDeltaTime = 0;
                                this.SetAndShowStep(1);  // 判断完成移动操作后，提示玩家需要加速行走。
                            }
                        }
                        break;
                    #endregion

                    #region 3.保持平衡
                    case 3:
                        {
                            this.ShowDirectionAnimate(true);

                            // Any direction counts here as well, while the hand animation picks a
                            // random direction after each cycle.
                            if (this.m_Player.m_CurrentControlDirect != enum_CONTROLLER_Direct.Control_空)
                                this.f_LastTime += this.deltaTime;
                            if (this.f_LastTime > Guide_Level2_New.f_PassControlTime)
                            {
                                this.f_CurRepeatlyDeltaTime = 0;
                                this.SetAndShowStep(1);  // 引导玩家加速移动；
                            }
                        }
                        break; 
                        #endregion
                }
            }
        }
    }

    private void ShowDirectionAnimate(bool b_Random = false)
    {
        // The four branches differ only in axis and sign: 0 moves the hand and the stick along -x,
        // 1 along +x, 2 along +y and 3 along -y, both by the same offset.
        if (this.i_DirectType == 0)
        {
            // In phase one the offset grows for f_MaxRepeatlyDeltaTime. In phase two the positions
            // stay where they were for f_MaxTransitionTime more, then both snap back and the cycle
            // repeats.
            this.f_CurRepeatlyDeltaTime += this.deltaTime;
            // At 0.5 s the offset is 35 * 0.5 / 1.0 = 17.5, which puts the hand at x = -67.5 and
            // the stick at x = -124.5.
            this.f_CurFactor = 1f * f_MaxFactor * this.f_CurRepeatlyDeltaTime / this.f_MaxRepeatlyDeltaTime;
            // 如果时间跑到了，就重置时间，变换方向。
            if (this.f_CurRepeatlyDeltaTime > this.f_MaxRepeatlyDeltaTime)
            {
                // 如果过渡时间跑到了，表示可以重新运动了。
                if ((this.f_CurTransitionTime += this.deltaTime) > this.f_MaxTransitionTime)
                {
                    // Both timers restart together, so the next cycle begins with a zero offset.
                    this.f_CurRepeatlyDeltaTime = 0;
                    this.f_CurTransitionTime = 0;

                    // 让手指返回最初位置。
                    Vector3 temp = new Vector3(-50, -57, 0);
                    this.m_UI.go_Hand05.transform.localPosition = temp;
                    this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, 0, 0);

                    // 选取随机方向
                    if (b_Random)
                        this.i_DirectType = Random.Range(0, 4);
                }
            }
            // 否则更新手指偏移位置。
            else
            {
                Vector3 temp = new Vector3(-50 - this.f_CurFactor, -57, 0);

                this.m_UI.go_Hand05.transform.localPosition = temp;
                this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107 - this.f_CurFactor, 0, 0);
            }
        }
        else if (this.i_DirectType == 1)
        {
            this.f_CurRepeatlyDeltaTime += this.deltaTime;
            this.f_CurFactor = 1f * f_MaxFactor * this.f_CurRepeatlyDeltaTime / this.f_MaxRepeatlyDeltaTime;
            // 如果时间跑到了，就重置时间，变换方向。
            if (this.f_CurRepeatlyDeltaTime > this.f_MaxRepeatlyDeltaTime)
            {
                // 如果过渡时间跑到了，表示可以重新运动了。
                if ((this.f_CurTransitionTime += this.deltaTime) > this.f_MaxTransitionTime)
                {
                    // The direction can change only here, at the end of a full cycle; Random.Range
                    // with int arguments excludes 4, which gives 0 to 3.
                    this.f_CurRepeatlyDeltaTime = 0;
                    this.f_CurTransitionTime = 0;

                    // 让手指返回最初位置。
                    Vector3 temp = new Vector3(-50, -57, 0);
                    this.m_UI.go_Hand05.transform.localPosition = temp;
                    this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, 0, 0);

                    // 选取随机方向
                    if (b_Random)
                        this.i_DirectType = Random.Range(0, 4);
                }
            }
            // 否则更新手指偏移位置。
            else
            {
                // Mirror of the left case: at 0.5 s the hand sits at x = -32.5.
                Vector3 temp = new Vector3(-50 + this.f_CurFactor, -57, 0);

                this.m_UI.go_Hand05.transform.localPosition = temp;
                this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107 + this.f_CurFactor, 0, 0);
            }
        }
        else if (this.i_DirectType == 2)
        {
            this.f_CurRepeatlyDeltaTime += this.deltaTime;
            this.f_CurFactor = 1f * f_MaxFactor * this.f_CurRepeatlyDeltaTime / this.f_MaxRepeatlyDeltaTime;
            // 如果时间跑到了，就重置时间，变换方向。
            if (this.f_CurRepeatlyDeltaTime > this.f_MaxRepeatlyDeltaTime)
            {
                // 如果过渡时间跑到了，表示可以重新运动了。
                if ((this.f_CurTransitionTime += this.deltaTime) > this.f_MaxTransitionTime)
                {
                    this.f_CurRepeatlyDeltaTime = 0;
                    this.f_CurTransitionTime = 0;

                    // 让手指返回最初位置。
                    Vector3 temp = new Vector3(-50, -57, 0);
                    this.m_UI.go_Hand05.transform.localPosition = temp;
                    this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, 0, 0);

                    // 选取随机方向
                    if (b_Random)
                        this.i_DirectType = Random.Range(0, 4);
                }
            }
            // 否则更新手指偏移位置。
            else
            {
                // Up moves along y: the hand's y rises from -57 toward -22, and the stick's y
                // rises from 0 toward 35.
                Vector3 temp = new Vector3(-50, -57 + this.f_CurFactor, 0);

                this.m_UI.go_Hand05.transform.localPosition = temp;
                this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, this.f_CurFactor, 0);
            }
        }
        else if (this.i_DirectType == 3)
        {
            this.f_CurRepeatlyDeltaTime += this.deltaTime;
            this.f_CurFactor = 1f * f_MaxFactor * this.f_CurRepeatlyDeltaTime / this.f_MaxRepeatlyDeltaTime;
            // 如果时间跑到了，就重置时间，变换方向。
            if (this.f_CurRepeatlyDeltaTime > this.f_MaxRepeatlyDeltaTime)
            {
                // 如果过渡时间跑到了，表示可以重新运动了。
                if ((this.f_CurTransitionTime += this.deltaTime) > this.f_MaxTransitionTime)
                {
                    this.f_CurRepeatlyDeltaTime = 0;
                    this.f_CurTransitionTime = 0;

                    // 让手指返回最初位置。
                    Vector3 temp = new Vector3(-50, -57, 0);
                    this.m_UI.go_Hand05.transform.localPosition = temp;
                    this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, 0, 0);

                    // 选取随机方向
                    if (b_Random)
                        this.i_DirectType = Random.Range(0, 4);
                }
            }
            // 否则更新手指偏移位置。
            else
            {
                // Down: the hand's y falls from -57 toward -92, and the stick's y falls toward
                // -35.
                Vector3 temp = new Vector3(-50, -57 - this.f_CurFactor, 0);

                this.m_UI.go_Hand05.transform.localPosition = temp;
                this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, -this.f_CurFactor, 0);
            }
        }
    }

    private int CalculateCurAntiDirection(Vector3 vector)
    {
        // Normalising turns the dot products into cosines, so 0.7 means within about 45.6 degrees
        // of an axis.
        vector = vector.normalized;
        float rightDot = Vector3.Dot(this.m_StandardDirection.forward, vector);
        float frontDot = Vector3.Dot(this.m_StandardDirection.right, vector);

        // Returns the stick direction opposite the motion. Motion along forward gives 3, along
        // right gives 0, along -forward gives 2, and along -right gives 1. Forward is tested
        // first, so an exact forward-right diagonal (both values about 0.707) gives 3.
        if (rightDot > 0.7f)
            return 3;
        else if (frontDot > 0.7f)
            return 0;
        else if (rightDot < -0.7f)
            return 2;
        else if (frontDot < -0.7f)
            return 1;

        // This fallback applies when no axis lies within the 0.7 cone, for example when much of
        // the velocity is vertical; the sign of the right component then picks 0 or 1.
        if (frontDot > 0)
            return 0;
        else if (frontDot < 0)
            return 1;
        // Reached when that component is exactly 0, including a zero velocity, whose normalised
        // form is the zero vector.
        return 0;
    }
}
