/*
 * Runs the level-2 tutorial, a numbered-step state machine that teaches the player to steer left
 * and then push right to keep the food balanced. Init must run first: it caches the player, the
 * "LevelDirection" transform and the start position, and sets b_Init. SetAndShowStep(n) stores the
 * step in i_Step and sets up that step's UI and movement flags. StepShowing is called each frame;
 * it measures real elapsed time, animates the hint graphics, and moves to the next step when the
 * player's input or motion meets that step's condition. Each entry point sends control-type 0 to
 * the tilt (Gravity) methods and every other value to the VirtualStick methods.
 */
using UnityEngine;

public class Guide_Level2 : NewGuideManager
{
    // Time Variables
    private float f_CurTransitionTime;
    /// <summary>
    /// Seconds elapsed in the current hint animation cycle; the hint moves while this is at most
    /// f_MaxRepeatlyDeltaTime and holds still after that.
    /// </summary>
    private float f_CurRepeatlyDeltaTime;
    /// <summary>
    /// In tilt mode this is a per-frame increment (35 * deltaTime). In stick mode it is the total
    /// offset so far (35 * elapsed / 1), so 0.5 s into a cycle gives 17.5.
    /// </summary>
    private float f_CurFactor;
    /// <summary>
    /// Pause, in seconds, at the end of each hint cycle before the graphics snap back. With the 1 s
    /// motion this makes a cycle of about 2.5 s.
    /// </summary>
    private float f_MaxTransitionTime = 1.5f;
    private float f_MaxRepeatlyDeltaTime = 1f;
    /// <summary>
    /// Size of one hint swing: about 35 degrees of rotation over one cycle in tilt mode, and a
    /// 35-unit slide of the hand and stick in stick mode.
    /// </summary>
    private float f_MaxFactor = 35f;

    // Logic Control
    private float f_PassControlTime = 0.2f;
    /// <summary>
    /// Speed along the level's left direction above which the tutorial stops the leftward walk and
    /// shows the "push right to balance" hint.
    /// </summary>
    private float f_SpeedLimit = 4.2f;

    // Object Control
    private SinglePlayerController m_Player;
    private UI_NewGuide m_UI;
    private Transform m_StandardDirection;

    // Step 4 Control
    private float f_WalkDistance = 10f;
    /// <summary>
    /// Start position used for the walk-distance test that ends the tutorial at step 4. It is
    /// recorded once, in Init.
    /// </summary>
    private Vector3 vec3_OriPosition;
    GameObject m_Effect;

    /// <summary>
    /// Frame time taken from realtimeSinceStartup, so it ignores Time.timeScale. This lets hint
    /// animations and hold timers keep running while stick-mode step 2 has the game paused.
    /// </summary>
    private float deltaTime;
    private float f_LastFrameTime;

    public override void Init(SinglePlayerController player, UI_NewGuide ui)
    {
        // Object Init
        m_Player = player;
        // Taken before the player moves; steps 1 and 3 finish the level once the player is more
        // than f_WalkDistance away from this point.
        vec3_OriPosition = m_Player.transform.localPosition;
        m_UI = ui;
        m_Player.b_FoodDrop = false;
        // Its right vector defines the level's left and right for the speed checks in steps 1 and
        // 3. GameObject.Find returns null if no object has this name, and then .transform throws.
        m_StandardDirection = GameObject.Find("LevelDirection").transform;
        m_Player.b_WalkSlowDown = false;
        m_Player.b_SetAccerationZero = false;

        // A new effect instance is created and placed at a fixed spot every time Init runs.
        m_Effect = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01"));
        m_Effect.transform.localPosition = new Vector3(-7.11f, 0f, 8.89f);


        // 关闭摄像机的左右旋转
        Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = false;

        // Both per-frame methods do nothing until b_Init is set, and they also wait for b_Begin.
        b_Init = true;

        // Seeds the frame timer, so the first deltaTime in StepShowing covers all the time since
        // Init.
        f_LastFrameTime = Time.realtimeSinceStartup;
    }

    // 显示指定步数下的新手引导
    public override void SetAndShowStep(int i)
    {
        // i_Step is written before the dispatch, so each Show method's switch sees the new step.
        i_Step = i;
        Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = false;

        // Type 0 selects tilt control; type 1 and any unknown value use the virtual stick.
        switch (GlobalController.m_CurrentGameSettings.i_ControlType)
        {
            case 0:
                ShowStepGravity();
                //感应控制
                break;

            case 1:
                ShowStepVirtualStick();
                break;

            default:
                ShowStepVirtualStick();
                break;
        }
    }

    // 显示正在进行的新手引导  
    public override void StepShowing()
    {
        // The timer is updated before dispatch, so a step change made this frame still uses this
        // frame's delta.
        deltaTime = Time.realtimeSinceStartup - f_LastFrameTime;
        f_LastFrameTime = Time.realtimeSinceStartup;

        switch (GlobalController.m_CurrentGameSettings.i_ControlType)
        {
            case 0:
                StepShowingGravity();
                break;

            case 1:
                StepShowingVirtualStick();
                break;

            default:
                StepShowingVirtualStick();
                break;
        }

    }

    // 显示体感操作下的对应步骤
    public void ShowStepGravity()
    {
        switch (i_Step)
        {
            // 设备向左倾斜控制角色左移步骤
            case 0:
                // Hides the settings button while the tutorial runs.
                SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(false);
                {
                    m_UI.go_ArrowLeft.SetActive(true);
                    m_UI.go_Pad.SetActive(true);
                    m_UI.go_Hand03.SetActive(true);
                    m_UI.go_Hand04.SetActive(true);
                    // All four direction flags are cleared and the velocity is zeroed below, so
                    // the character stands still while the left-tilt hint plays.
                    m_Player.b_GoForward = false;
                    m_Player.b_GoLeft = false;
                    m_Player.b_GoRight = false;
                    m_Player.b_GoBack = false;
                    m_UI.SetTextNewGuide("向左倾斜设备控制角色向光圈移动");
                    m_Player.rigidbody.velocity = Vector3.zero;
                }
                break;


            // 玩家按左推动控制器
            case 1:
                // Clears the hold timer used in step 0, so step 2 begins counting from zero.
                f_LastTime = 0;
                m_UI.ResetAllUI();
                // Hands movement to the player with only b_GoLeft set; StepShowingGravity step 1
                // then watches the speed and the distance walked.
                m_Player.b_PlayerControl = true;
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = true;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;
                break;


            // 角色将要倒转的提示
            case 2:
                {
                    // Stops the character and resets every hint timer, so the right-side animation
                    // starts a fresh cycle from the reset pose set below.
                    m_Player.rigidbody.velocity = Vector3.zero;
                    f_LastTime = 0;
                    f_CurRepeatlyDeltaTime = 0;
                    f_CurTransitionTime = 0;
                    m_Player.b_GoForward = false;
                    m_Player.b_GoLeft = false;
                    m_Player.b_GoRight = false;
                    m_Player.b_GoBack = false;
                    m_UI.go_ArrowRight.SetActive(true);
                    m_UI.go_Pad.SetActive(true);
                    m_UI.go_Hand03.SetActive(true);
                    m_UI.go_Hand04.SetActive(true);
                    m_UI.ResetAllPositionAndEular();
                    m_UI.SetTextNewGuide("食物快倒啦，按住屏幕左下角向右推动摇杆保持平衡");
                }
                break;

            // 玩家向右推动摇杆
            case 3:
                // Resetting f_LastTime here also means step 0 starts with an empty hold timer when
                // step 3 loops back to it.
                f_LastTime = 0;
                m_UI.ResetAllUI();
                m_Player.b_PlayerControl = true;
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = true;
                m_Player.b_GoBack = false;
                break;


            // 角色开始移动到达三部
            case 4:
                // Step 4 is the exit. It either passes control to the hall tutorial or finishes
                // the level through step 100.
                m_UI.ResetAllUI();
                m_UI.SetTextNewGuide(string.Empty);

                // The handover happens only while the new-player prompt is on and the stored
                // tutorial step is 109. Otherwise the level ends as a normal win.
                if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention &&
                    GlobalController.m_CurrentGameSettings.i_NewGuideStep == 109)
                {
                    if (SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>())
                        SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
                    else
                        Debug.LogError("New Guide Manager Not Found ! Info kmv . ");

                    // Marks the new-player guide as done, as the stick branch does.
                    SingleModeManager.GetThis().GetGameLoginc().SetNewGuideDone(1);
                }
                else
                {
                    // This goes back through SetAndShowStep, so step 100 runs under whichever
                    // control type is current.
                    SetAndShowStep(100);
                }

                break;


            // 关卡结束

            case 100:
                {
                    m_UI.SetTextNewGuide(string.Empty);

                    // Prepares the win and removes the food before GameWin is reported.
                    m_Player.WinPrepare();
                    m_Player.DeleteAllFood();

                    SingleModeManager.GetThis().GetGameLoginc().GameWin();

                    //Singlemode 全胜利后取消数字计数动画
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_WinInfoBg.SetActive(false);
                    // The win info panels are turned off one at a time; each line calls
                    // GetComponent<DemoUIManager> again.
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinExp.SetActive(false);
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinIntegral.SetActive(false);
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinTime.SetActive(false);
                }

                break;

        }

    }

    // 显示体感操作下的正在进行的新手引导
    public void StepShowingGravity()
    {
        // Nothing happens until Init has run and b_Begin is true.
        if (b_Init && b_Begin)
        {
            switch (i_Step)
            {
                // 处理向左倾斜设备步骤的逻辑
                case 0:
                    {
                        // Cycle clock. For example, at 50 fps each frame adds 0.02 s, so the hint
                        // moves for about 50 frames and then holds for about 75.
                        f_CurRepeatlyDeltaTime += deltaTime;
                        // Per-frame rotation, for example 35 / 1 * 0.02 = 0.7 degrees. Over a full
                        // second the turns add up to about 35 degrees.
                        f_CurFactor = (f_MaxFactor / f_MaxRepeatlyDeltaTime) * deltaTime;

                        if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime)
                        {
                            // The compound assignment adds to the transition timer on every held
                            // frame; once it passes 1.5 s, both timers reset and the graphics
                            // return to their start pose.
                            if ((f_CurTransitionTime += deltaTime) > f_MaxTransitionTime)
                            {
                                f_CurRepeatlyDeltaTime = 0f;
                                f_CurTransitionTime = 0f;
                                m_UI.ResetAllPositionAndEular();
                            }
                        }
                        else
                        {
                            // The yaw is increased by this frame's factor, so the rotation builds
                            // up from frame to frame and is not set to an absolute angle.
                            Vector3 eulerAngle = new Vector3(0f, m_UI.go_Hand03.transform.localEulerAngles.y + f_CurFactor, 0f);
                            Vector3 offset = new Vector3(f_CurFactor, 0f, 0f);

                            m_UI.go_Hand03.transform.localEulerAngles = eulerAngle;
                            m_UI.go_Hand04.transform.localEulerAngles = eulerAngle;
                            m_UI.go_Pad.transform.localEulerAngles = eulerAngle;

                            // Each graphic is shifted by -f_CurFactor along x and then turned
                            // f_CurFactor degrees around the up axis, so the hand, second hand and
                            // pad swing together.
                            m_UI.go_Hand03.transform.localPosition = Quaternion.AngleAxis(f_CurFactor, Vector3.up) * (m_UI.go_Hand03.transform.localPosition - offset);
                            m_UI.go_Hand04.transform.localPosition = Quaternion.AngleAxis(f_CurFactor, Vector3.up) * (m_UI.go_Hand04.transform.localPosition - offset);
                            m_UI.go_Pad.transform.localPosition = Quaternion.AngleAxis(f_CurFactor, Vector3.up) * (m_UI.go_Pad.transform.localPosition - offset);
                        }

                        // Any left-leaning direction adds to the hold timer. The timer does not
                        // reset when the input stops, so separate presses add up to the 0.2 s
                        // threshold.
                        if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左 ||
                                m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左上 ||
                                m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左下)
                        {
                            f_LastTime += deltaTime;
                        }

                        // More than f_PassControlTime of left input moves on to step 1;
                        // f_CurRepeatlyDeltaTime is cleared so the next hint starts a new cycle.
                        if (f_LastTime > f_PassControlTime)
                        {
                            f_CurRepeatlyDeltaTime = 0;
                            SetAndShowStep(1);
                        }

                    }
                    break;

                // 处理玩家按左推动控制器步骤的逻辑
                case 1:
                    // The dot product with -right gives the speed toward the level's left. Above
                    // 4.2 the danger hint (step 2) is shown.
                    if (Vector3.Dot(m_Player.rigidbody.velocity, -m_StandardDirection.right) > f_SpeedLimit)
                    {
                        SetAndShowStep(2);
                    }

                    // This test runs after the speed test. If both pass in one frame, step 4 is
                    // the last SetAndShowStep call, so i_Step ends at 4.
                    if ((vec3_OriPosition - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep(4);
                    }
                    break;

                // 处理危险提示步骤的逻辑
                case 2:
                    {
                        f_CurRepeatlyDeltaTime += deltaTime;
                        // The negative factor makes the hint turn and slide the other way, toward
                        // the right.
                        f_CurFactor = -(f_MaxFactor / f_MaxRepeatlyDeltaTime) * deltaTime;

                        if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime)
                        {
                            if ((f_CurTransitionTime += deltaTime) > f_MaxTransitionTime)
                            {
                                f_CurRepeatlyDeltaTime = 0f;
                                f_CurTransitionTime = 0f;
                                m_UI.ResetAllPositionAndEular();
                            }
                        }
                        else
                        {
                            Vector3 eulerAngle = new Vector3(0f, m_UI.go_Hand03.transform.localEulerAngles.y + f_CurFactor, 0f);
                            Vector3 offset = new Vector3(f_CurFactor, 0f, 0f);

                            m_UI.go_Hand03.transform.localEulerAngles = eulerAngle;
                            m_UI.go_Hand04.transform.localEulerAngles = eulerAngle;
                            m_UI.go_Pad.transform.localEulerAngles = eulerAngle;

                            m_UI.go_Hand03.transform.localPosition = Quaternion.AngleAxis(f_CurFactor, Vector3.up) * (m_UI.go_Hand03.transform.localPosition - offset);
                            m_UI.go_Hand04.transform.localPosition = Quaternion.AngleAxis(f_CurFactor, Vector3.up) * (m_UI.go_Hand04.transform.localPosition - offset);
                            m_UI.go_Pad.transform.localPosition = Quaternion.AngleAxis(f_CurFactor, Vector3.up) * (m_UI.go_Pad.transform.localPosition - offset);
                        }

                        // The right-direction version of the step-0 hold timer; more than 0.2 s of
                        // right input moves on to step 3.
                        if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右 ||
                                m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右上 ||
                                m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右下)
                        {
                            f_LastTime += deltaTime;
                        }

                        if (f_LastTime > f_PassControlTime)
                        {
                            f_CurRepeatlyDeltaTime = 0;
                            SetAndShowStep(3);
                        }

                    }
                    break;


                // 处理玩家向右推动摇杆步骤的逻辑
                case 3:
                    // Any rightward speed above 0.1 returns to step 0, so the left-then-right
                    // cycle repeats until the walk distance ends the level.
                    if (Vector3.Dot(m_Player.rigidbody.velocity, m_StandardDirection.right) > 0.1f)
                    {
                        SetAndShowStep(0);
                    }

                    // Same distance exit as in step 1; if both tests pass in one frame, step 4
                    // wins.
                    if ((vec3_OriPosition - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep(4);
                    }
                    break;

            }

        }

    }

    // 显示虚拟摇杆操作下的对应步骤
    public void ShowStepVirtualStick()
    {
        switch (i_Step)
        {
            // 玩家左推摇杆才能控制角色左移
            case 0:
                {
                    // Stick mode uses Hand02 and Hand05 together with the on-screen stick and its
                    // background, in place of the tilt mode's Hand03 and Hand04.
                    SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(false);
                    m_UI.go_ArrowLeft.SetActive(true);
                    m_UI.go_Pad.SetActive(true);
                    m_UI.go_Hand02.SetActive(true);
                    m_UI.go_Hand05.SetActive(true);
                    m_UI.SetTextNewGuide("按住屏幕左下角向左推动摇杆控制向光圈移动");
                    m_UI.go_VirtualStick.SetActive(true);
                    m_UI.go_VirtualBg.SetActive(true);
                    // The character is stopped and every direction flag cleared, so it waits for
                    // the left push.
                    m_Player.rigidbody.velocity = Vector3.zero;
                    m_Player.b_GoForward = false;
                    m_Player.b_GoLeft = false;
                    m_Player.b_GoRight = false;
                    m_Player.b_GoBack = false;
                }
                
                break;


            // 玩家按左推动控制器
            case 1:
                // Clears the left-hold timer and gives the player control with only b_GoLeft set.
                f_LastTime = 0;
                m_UI.ResetAllUI();
                m_Player.b_PlayerControl = true;
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = true;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;
                break;


            // 角色快倒下虚拟提示摇杆右推
            case 2:
                
                {
                    m_UI.SetTextNewGuide("食物快倒啦，按住屏幕左下角向右推动摇杆保持平衡");
                    
                    // Pauses the game so the food cannot topple while the right-push hint is
                    // shown; step 3 or step 4 restores timeScale to 1.
                    Time.timeScale = 0f;
                    // The hold timer is reset here, so step 2's right-push test starts from zero
                    // while the game is paused.
                    f_LastTime = 0;
                    m_Player.b_GoForward = false;
                    m_Player.b_GoLeft = false;
                    m_Player.b_GoRight = false;
                    m_Player.b_GoBack = false;
                    m_UI.go_VirtualStick.SetActive(true);
                    m_UI.go_VirtualBg.SetActive(true);
                    m_UI.go_ArrowRight.SetActive(true);
                    m_UI.go_Pad.SetActive(true);
                    m_UI.go_Hand02.SetActive(true);
                    m_UI.go_Hand05.SetActive(true);
                }
                
                break;

            // 玩家右推摇杆才能控制角色右移
            case 3:
                f_LastTime = 0;
                m_UI.ResetAllUI();
                // Restores normal game speed after the pause set in step 2, before movement
                // control comes back.
                Time.timeScale = 1f;
                m_Player.b_PlayerControl = true;
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = true;
                m_Player.b_GoBack = false;
                break;


            // 角色开始移动到达三步
            case 4:
                m_UI.ResetAllUI();
                m_UI.SetTextNewGuide(string.Empty);
                // Also restores game speed, in case step 4 is reached while a pause is still set.
                Time.timeScale = 1f;

                if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention &&
                    GlobalController.m_CurrentGameSettings.i_NewGuideStep == 109)
                {
                    if (SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>())
                        SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
                    else
                        Debug.LogError("New Guide Manager Not Found ! Info kmv . ");

                    SingleModeManager.GetThis().GetGameLoginc().SetNewGuideDone(1);
                }
                else
                {
                    SetAndShowStep(100);
                }

                break;


            // 关卡成功
            case 100:
                {
                    m_UI.SetTextNewGuide(string.Empty);

                    m_Player.WinPrepare();
                    m_Player.DeleteAllFood();

                    SingleModeManager.GetThis().GetGameLoginc().GameWin();
                    // Turns off the same win info panels as the tilt branch.
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_WinInfoBg.SetActive(false);
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinExp.SetActive(false);
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinIntegral.SetActive(false);
                    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinTime.SetActive(false);
                }

                break;
        }
    }

    // 显示虚拟摇杆下的正在进行的新手引导
    public void StepShowingVirtualStick()
    {
        // Same guard as the tilt version: it needs Init and b_Begin.
        if (b_Init && b_Begin)
        {
            switch (i_Step)
            {
                // 处理提示玩家向左推动摇杆
                case 0:
                    {
                        f_CurRepeatlyDeltaTime += deltaTime;
                        // An absolute offset from elapsed cycle time: 0.5 s gives 17.5, and 1 s
                        // gives 35 units of leftward slide.
                        f_CurFactor = 1.0f * f_MaxFactor * f_CurRepeatlyDeltaTime / f_MaxRepeatlyDeltaTime;

                        // On the frame that goes past 1 s the position is not updated, so the
                        // largest offset reached is that of the previous frame.
                        if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime)
                        {
                            if ((f_CurTransitionTime += deltaTime) > f_MaxTransitionTime)
                            {
                                f_CurRepeatlyDeltaTime = 0f;
                                f_CurTransitionTime = 0f;

                                // The hand returns to (-50, -57) and the stick to x = -107; these
                                // are also the base points for the slide below.
                                Vector3 vec3_HandOriPos = new Vector3(-50f, -57f, 0f);
                                
                                m_UI.go_Hand05.transform.localPosition = vec3_HandOriPos;
                                m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107f, 0f, 0f);
                            }
                        }
                        else
                        {
                            // Hand and stick slide left by the same amount, so the hand appears to
                            // drag the stick. For example, an offset of 17.5 gives the hand x =
                            // -67.5 and the stick x = -124.5.
                            Vector3 vec3_HandPos = new Vector3(-50f - f_CurFactor, -57f, 0f);
                            
                            m_UI.go_Hand05.transform.localPosition = vec3_HandPos;
                            m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107f - f_CurFactor, 0f, 0f);
                        }


                        // Left-leaning input adds to the hold timer using unscaled time; more than
                        // 0.2 s in total moves on to step 1.
                        if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左 ||
                               m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左上 ||
                               m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左下)
                        {
                            f_LastTime += deltaTime;
                        }

                        if (f_LastTime > f_PassControlTime)
                        {
                            f_CurRepeatlyDeltaTime = 0;
                            SetAndShowStep(1);
                        }
                    }
                    break;


                // 处理玩家第一次推动摇杆后的判断是否推动成功的逻辑
                case 1:
                    // Same test as in tilt mode: more than 4.2 speed toward the level's left shows
                    // the pause-and-push-right hint.
                    if (Vector3.Dot(m_Player.rigidbody.velocity, -m_StandardDirection.right) > f_SpeedLimit)
                    {
                        SetAndShowStep(2);
                    }

                    // The distance exit runs after the speed test, so step 4 wins when both pass
                    // in one frame.
                    if ((vec3_OriPosition - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep(4);
                    }
                    break;


                // 角色快倒下虚拟提示摇杆右推
                case 2:
                    {
                        f_CurRepeatlyDeltaTime += deltaTime;
                        // Same absolute offset as step 0. Below it is added instead of subtracted,
                        // so the hand and stick slide right.
                        f_CurFactor = 1.0f * f_MaxFactor * f_CurRepeatlyDeltaTime / f_MaxRepeatlyDeltaTime;

                        if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime)
                        {
                            if ((f_CurTransitionTime += deltaTime) > f_MaxTransitionTime)
                            {
                                f_CurRepeatlyDeltaTime = 0f;
                                f_CurTransitionTime = 0f;

                                Vector3 vec3_HandOriPos = new Vector3(-50f, -57f, 0f);
                                
                                m_UI.go_Hand05.transform.localPosition = vec3_HandOriPos;
                                m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107f, 0f, 0f);
                            }
                        }
                        else
                        {
                            // For example, 0.5 s into the cycle the hand is at x = -32.5 and the
                            // stick at x = -89.5.
                            Vector3 vec3_HandPos = new Vector3(-50f + f_CurFactor, -57f, 0f);
                            
                            m_UI.go_Hand05.transform.localPosition = vec3_HandPos;
                            m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107f + f_CurFactor, 0f, 0f);
                        }

                        // Counted with real time, so this right-push hold is measured even though
                        // the game is paused in this step.
                        if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右 ||
                                m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右上 ||
                                m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右下)
                        {
                            f_LastTime += deltaTime;
                        }

                        if (f_LastTime > f_PassControlTime)
                        {
                            f_CurRepeatlyDeltaTime = 0;
                            SetAndShowStep(3);
                        }
                    }
                    break;


                // 处理玩家向右推动摇杆的后的判断是否已经推动成功的逻辑
                case 3:
                    // Any rightward speed above 0.1 sends the tutorial back to the left-push hint;
                    // walking more than 10 units away ends it at step 4.
                    if (Vector3.Dot(m_Player.rigidbody.velocity, m_StandardDirection.right) > 0.1f)
                    {
                        SetAndShowStep(0);
                    }

                    if ((vec3_OriPosition - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep(4);
                    }
                    break;

            }

        }
    }

}
