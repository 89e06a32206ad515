/*
 * Runs a scripted stick tutorial. The player reads two intro texts, watches a hand push the stick
 * forward, walks forward more than f_WalkDistance, then repeats this backwards. At the end the
 * player is either sent to a rotation tutorial or wins the level. SetAndShowStep stores the step
 * as an int read as Level91_NewGuideStep and runs its one-time setup in ShowStepVirtualStick.
 * StepShowing, called each frame, runs StepShowingVirtualStick to animate the hint and check each
 * step's exit condition. Steps advance in enum order, except that 准备结束 can jump straight to 结束.
 */
using UnityEngine;

public class Guide_Level91 : NewGuideManager
{
    /*===================常量===================*/
    private float f_MaxTransitionTime = 1.5f;// 最大转变状态的过渡时间。
    private float f_MaxRepeatlyDeltaTime = 1.0f;// 最大重复动作的时间。
    /// <summary>
    /// The offset is 35 * elapsed / 1.0; for example, 0.2 s into a cycle gives 7 units.
    /// </summary>
    private float f_MaxFactor = 35.0f;    // 最大偏移系数，用来调整手指移动的范围。
    /// <summary>
    /// Stick input in the requested direction must add up to more than 0.5 s of game time before
    /// walking is unlocked.
    /// </summary>
    private float f_PassControlTime = 0.5f; // 判定完成移动速度操作的判定时间。
    private float f_PassControlAngle = 15.0f;

    /// <summary>
    /// This is the distance from vec3_Position that counts as a completed walk, and also how far
    /// ahead or behind the player the effect is placed.
    /// </summary>
    private float f_WalkDistance = 10.0f;
    /*===================常量===================*/
    /*===================参数===================*/
    private float f_CurTransitionTime;      // 当前转变状态的时间。
    private float f_CurRepeatlyDeltaTime;   // 当前重复动作的时间。
    private float f_CurFactor;              // 当前偏移系数

    /// <summary>
    /// Captured in Init for the forward walk and captured again on entering 弹出向后操作引导图 for the
    /// backward walk.
    /// </summary>
    private Vector3 vec3_Position;           // 记录当前位置；

    private float f_RotateCameraAngle;      // 检测完成镜头旋转的判定值。
    private float f_CameraLastFrameAngle;   // 上一帧身体的转动值。

    private SinglePlayerController m_Player;     // 获取控制脚本。
    private UI_NewGuide m_UI;           // 获取UV控制脚本。
    private GameObject m_Effect;     // Tip特效KO。
    private GameObject go_Coin1;     // Tip硬币特效
    private Vector3 vec3_Coin1;      // 第一个硬币位置；
    private GameObject go_Coin2;     // Tip硬币特效
    private Vector3 vec3_Coin2;      // 第二个硬币位置；

    private CameraSinglePlay m_Camera;          // 获取引导摄像机脚本。

    private bool b_Reload = false; // 是否经过刷新

    /// <summary>
    /// Values count up from 0 to 8 in the order the steps run, and i_Step is cast to this type.
    /// </summary>
    private enum Level91_NewGuideStep
    {
        弹出任务描述 = 0,
        显示底部新手引导介绍,
        弹出向前操作引导图,
        玩家可向前操作,
        弹出向后操作引导图,
        玩家可以向后操作,
        提示引导结束,
        准备结束,
        结束,          // 结束
    }
    /*===================参数===================*/
    public override void Init(SinglePlayerController player, UI_NewGuide ui)
    {
        // Init must run before the steps: b_Init gates StepShowingVirtualStick, and the coin
        // positions set at the end are read whenever coins are spawned.
        this.m_Player = player;
        this.m_UI = ui;

        this.b_Init = true;

        this.m_Player.b_FoodDrop = false;   // 禁止食物掉落。

        this.vec3_Position = this.m_Player.transform.position;  // 更新位置点

        this.m_Camera = Camera.main.GetComponent<CameraSinglePlay>();
        this.m_Camera.b_TouchRotateCam = false;  // 禁用触碰式摄像机旋转
        // The control setting is changed to 1 first, and SetController then applies it.
        GlobalController.GetThis().ChangeGameControl(1);    // 改变操作设置
        cls_Player.SetController();  // 应用设置

        // 关闭对话面板
        TalkingManager.GetTalkingManager().gameObject.SetActive(false);
        SingleModeManager.GetThis().m_UI.panel_PlayerScore.SetActive(false);

        SingleModeManager.GetThis().m_UI.b_ShowPropsInfo = false;

        // Fixed world positions for the two coins spawned in both walking hints.
        this.vec3_Coin1 = new Vector3(-8.0f, 0.1f, 1.0f);
        this.vec3_Coin2 = new Vector3(-5.0f, 0.1f, 1.0f);
    }
    public override void SetAndShowStep(int i)
    {
        // Each step change runs its setup at once; 准备结束 may call this again and jump to 结束 within
        // the same call.
        this.i_Step = i;
        this.ShowStepVirtualStick();
    }
    public override void StepShowing()
    {
        this.StepShowingVirtualStick();
    }
    public void ShowStepVirtualStick()
    {
        switch ((Level91_NewGuideStep)this.i_Step)
        {
            #region 0.开始显示引导
            // The intro steps only show text; StepShowingVirtualStick advances each one once
            // Time.timeScale is non-zero.
            case Level91_NewGuideStep.弹出任务描述:
                {
                    this.m_UI.ShowGuideText3("新手指引", "欢迎来到摇杆操作教程。");
                }
                break;
            case Level91_NewGuideStep.显示底部新手引导介绍:
                {
                    this.m_UI.ShowGuideText("教学目标：", "欢迎来到操作教学，你将学习如何使用摇杆来控制角色行走。");
                }
                break;
            #endregion

            #region 1.弹出向前操作引导图
            case Level91_NewGuideStep.弹出向前操作引导图:
                {
                    // Spawns both coins at the positions from Init and locks all movement while
                    // the forward hint plays.
                    SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(false);
                    Debug.Log(vec3_Coin1 + string.Empty + vec3_Coin2);
                    go_Coin1 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin1.x, vec3_Coin1.y, vec3_Coin1.z);
                    go_Coin2 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin2.x, vec3_Coin2.y, vec3_Coin2.z);
                    this.m_UI.SetTextNewGuide("按住屏幕左下角向前推动摇杆控制角色前进");
                    this.m_UI.go_ArrowForward.SetActive(true);
                    this.m_UI.go_Pad.SetActive(true);
                    this.m_UI.go_Hand02.SetActive(true);
                    this.m_UI.go_Hand05.SetActive(true);
                    this.m_UI.go_VirtualStick.SetActive(true);
                    this.m_UI.go_VirtualBg.SetActive(true);
                    this.m_Player.b_GoForward = false;  // 禁止前后左右移动。
                    this.m_Player.b_GoLeft = false;
                    this.m_Player.b_GoRight = false;
                    this.m_Player.b_GoBack = false;
                }
                break;
            #endregion

            #region 2.玩家可向前操作
            case Level91_NewGuideStep.玩家可向前操作:
                {
                    // The effect is created here and reused by 弹出向后操作引导图, so that step depends on
                    // this one having run first. It is placed f_WalkDistance along
                    // LevelDirection's forward and lifted by 0.1.
                    this.m_Effect = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01"));
                    this.m_Effect.transform.localPosition = this.m_Player.transform.position + GameObject.Find("LevelDirection").transform.forward * f_WalkDistance + new Vector3(0.0f, 0.1f, 0.0f);

                    // Clears the input timer and the hint UI; only forward movement is unlocked.
                    this.f_LastTime = 0;
                    this.m_UI.ResetAllUI();

                    this.m_Player.b_PlayerControl = true;
                    this.m_Player.b_GoForward = true;
                    this.m_Player.b_GoLeft = false;
                    this.m_Player.b_GoRight = false;
                    this.m_Player.b_GoBack = false;
                }
                break;
            #endregion

            #region 3.弹出向后操作引导图
            case Level91_NewGuideStep.弹出向后操作引导图:
                {
                    this.m_UI.SetTextNewGuide("按住屏幕左下角向后推动摇杆控制角色后退");
                    // Coins are spawned again for the backward walk, and the fields now refer to
                    // the new pair.
                    go_Coin1 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin1.x, vec3_Coin1.y, vec3_Coin1.z);
                    go_Coin2 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin2.x, vec3_Coin2.y, vec3_Coin2.z);
                    // Stopping the character and re-taking its position makes the backward
                    // distance count from this point.
                    this.m_Player.rigidbody.velocity = Vector3.zero;    // 速度归零
                    this.vec3_Position = this.m_Player.transform.position;  // 更新位置

                    this.f_LastTime = 0;
                    this.m_Player.b_GoForward = false;  // 禁止前后左右移动。
                    this.m_Player.b_GoLeft = false;
                    this.m_Player.b_GoRight = false;
                    this.m_Player.b_GoBack = false;

                    this.m_UI.go_VirtualStick.SetActive(true);
                    this.m_UI.go_VirtualBg.SetActive(true);
                    this.m_UI.go_ArrowBack.SetActive(true);
                    this.m_UI.go_Pad.SetActive(true);
                    this.m_UI.go_Hand02.SetActive(true);
                    this.m_UI.go_Hand05.SetActive(true);
                    // Moves the existing effect f_WalkDistance behind the new position, against
                    // LevelDirection's forward.
                    this.m_Effect.transform.localPosition = this.m_Player.transform.position - GameObject.Find("LevelDirection").transform.forward * f_WalkDistance + new Vector3(0.0f, 0.1f, 0.0f);
                }
                break;
            #endregion

            #region 4.玩家可以向后操作
            case Level91_NewGuideStep.玩家可以向后操作:
                {
                    this.f_LastTime = 0;
                    this.m_UI.ResetAllUI();

                    // Only backward movement is unlocked.
                    this.m_Player.b_PlayerControl = true;
                    this.m_Player.b_GoForward = false;
                    this.m_Player.b_GoLeft = false;
                    this.m_Player.b_GoRight = false;
                    this.m_Player.b_GoBack = true;
                }
                break;
            #endregion

            case Level91_NewGuideStep.提示引导结束:
                {
                    this.m_UI.SetTextNewGuide(string.Empty);
                    this.m_UI.ResetAllUI();
                    this.m_UI.ShowGuideText3("新手指引", "恭喜！你已经完成了虚拟摇杆操作教程！");

                    // Stops the character and locks movement while the completion message shows;
                    // the per-frame check then waits for Time.timeScale to be exactly 1.
                    this.m_Player.rigidbody.velocity = Vector3.zero;    // 速度归零
                    this.m_Player.b_GoForward = false;  // 禁止前后左右移动。
                    this.m_Player.b_GoLeft = false;
                    this.m_Player.b_GoRight = false;
                    this.m_Player.b_GoBack = false;
                }
                break;

            case Level91_NewGuideStep.准备结束:
                {
                    // The rotation tutorial is offered only with the new-player flag on and
                    // b_AskForRotationGuide still false. The flag is set and saved before the box
                    // appears, so later runs go straight to 结束.
                    if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && !GlobalController.GetThis().m_TechingInfo.b_AskForRotationGuide)
                    {
                        //下一关9.1
                        SingleModeManager.GetThis().GetGameLoginc().SetNewGuideDone(91);
                        GlobalController.GetThis().m_TechingInfo.b_AskForRotationGuide = true;
                        GlobalController.GetThis().SaveTechingInfo();
                        HallManager.i_HallGameMode = 1;

                        GameObject temp = Object.Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
                        // The box is given this gameObject and the name LoadRotationGuide, the
                        // method defined at the end of this class.
                        temp.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示", "你将学习转向教程。", this.gameObject, "LoadRotationGuide");
                    }
                    else
                    {
                        this.SetAndShowStep((int)Level91_NewGuideStep.结束);  // 进入下关引导
                    }
                }
                break;

            case Level91_NewGuideStep.结束:          // 结束
                {
                    this.m_UI.SetTextNewGuide(string.Empty);
                    // Same win sequence as step 100 of Guide_Level2_New: win preparation, food
                    // removal and GameWin, then four win-screen panels are hidden.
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
        if (this.b_Init)
        {
            if (this.b_Begin)
            {
                switch ((Level91_NewGuideStep)this.i_Step)
                {
                    #region 0.任务描述 1.底部新手引导介绍

                    case Level91_NewGuideStep.弹出任务描述:
                        {
                            // Waits until Time.timeScale is non-zero, so these steps stay put
                            // while the game is paused.
                            if (Time.timeScale != 0)
                                this.SetAndShowStep((int)Level91_NewGuideStep.显示底部新手引导介绍);
                        }
                        break;

                    case Level91_NewGuideStep.显示底部新手引导介绍:
                        {
                            if (Time.timeScale != 0)
                                this.SetAndShowStep((int)Level91_NewGuideStep.弹出向前操作引导图);
                        }
                        break;
                    #endregion

                    #region 2.弹出向前引导图 3.玩家可向前操作
                    case Level91_NewGuideStep.弹出向前操作引导图:
                        {// 根据类型，改变手指的方向。
                            // Uses Time.deltaTime, so the animation freezes while Time.timeScale
                            // is 0. Only the upward hint is drawn: the hand's y rises from -57
                            // toward -22 and the stick's y from 0 toward 35.
                            this.f_CurRepeatlyDeltaTime += Time.deltaTime;
                            this.f_CurFactor = 1f * f_MaxFactor * this.f_CurRepeatlyDeltaTime / this.f_MaxRepeatlyDeltaTime;
                            // 如果时间跑到了，就重置时间，变换方向。
                            if (this.f_CurRepeatlyDeltaTime > this.f_MaxRepeatlyDeltaTime)
                            {
                                // 如果过渡时间跑到了，表示可以重新运动了。
                                if ((this.f_CurTransitionTime += Time.deltaTime) > this.f_MaxTransitionTime)
                                {
                                    this.f_CurRepeatlyDeltaTime = 0;
                                    this.f_CurTransitionTime = 0;

                                    // 让手指返回最初位置。
                                    Vector3 temp = new Vector3(-50, -57, 0);
                                    this.m_UI.go_Hand05.transform.localPosition = temp;
                                    this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, 0, 0);
                                }
                            }
                            // 否则更新手指偏移位置。
                            else
                            {
                                Vector3 temp = new Vector3(-50, -57 + this.f_CurFactor, 0);

                                this.m_UI.go_Hand05.transform.localPosition = temp;
                                this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, this.f_CurFactor, 0);
                            }

                            // Only Control_上 counts. Other directions neither add to the timer nor
                            // reset it, so the 0.5 s can be collected across separate pushes.
                            if (this.m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_上)
                                this.f_LastTime += Time.deltaTime;

                            if (this.f_LastTime > this.f_PassControlTime)
                            {
                                this.f_CurRepeatlyDeltaTime = 0;
                                this.SetAndShowStep((int)Level91_NewGuideStep.玩家可向前操作);  // 判断完成向前操作后，允许玩家向前行走
                            }
                        }
                        break;

                    case Level91_NewGuideStep.玩家可向前操作:
                        {
                            // This is the straight-line distance from vec3_Position; with only
                            // forward movement allowed, more than 10 units forward ends the step.
                            if ((this.vec3_Position - this.m_Player.transform.position).magnitude > this.f_WalkDistance)
                                this.SetAndShowStep((int)Level91_NewGuideStep.弹出向后操作引导图);  // 判断 向前行走完成
                        }
                        break;
                    #endregion

                    #region 4.弹出向后引导图 5.玩家可以向后操作
                    case Level91_NewGuideStep.弹出向后操作引导图:
                        {// 根据类型，改变手指的方向。
                            this.f_CurRepeatlyDeltaTime += Time.deltaTime;
                            this.f_CurFactor = 1f * f_MaxFactor * this.f_CurRepeatlyDeltaTime / this.f_MaxRepeatlyDeltaTime;
                            // 如果时间跑到了，就重置时间，变换方向。
                            if (this.f_CurRepeatlyDeltaTime > this.f_MaxRepeatlyDeltaTime)
                            {
                                // 如果过渡时间跑到了，表示可以重新运动了。
                                if ((this.f_CurTransitionTime += Time.deltaTime) > this.f_MaxTransitionTime)
                                {
                                    this.f_CurRepeatlyDeltaTime = 0;
                                    this.f_CurTransitionTime = 0;

                                    // 让手指返回最初位置。
                                    Vector3 temp = new Vector3(-50, -57, 0);
                                    this.m_UI.go_Hand05.transform.localPosition = temp;
                                    this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, 0, 0);
                                }
                            }
                            // 否则更新手指偏移位置。
                            else
                            {
                                // Mirror of the forward hint along -y: the hand's y falls from -57
                                // toward -92.
                                Vector3 temp = new Vector3(-50, -57 - this.f_CurFactor, 0);

                                this.m_UI.go_Hand05.transform.localPosition = temp;
                                this.m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107, -this.f_CurFactor, 0);
                            }

                            // Only Control_下 counts, with the same 0.5 s threshold; f_LastTime was
                            // cleared on entry to this step.
                            if (this.m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_下)
                                this.f_LastTime += Time.deltaTime;

                            if (this.f_LastTime > this.f_PassControlTime)
                            {
                                this.f_CurRepeatlyDeltaTime = 0;
                                this.SetAndShowStep((int)Level91_NewGuideStep.玩家可以向后操作);  // 玩家向后操作成功后，允许玩家后退
                            }
                        }
                        break;

                    case Level91_NewGuideStep.玩家可以向后操作:    // 判定玩家是否以及可以向后操作点
                        {
                            // Measured from the position taken on entering 弹出向后操作引导图, so more than
                            // 10 units backward finishes the tutorial.
                            if ((this.vec3_Position - this.m_Player.transform.position).magnitude > this.f_WalkDistance)
                                this.SetAndShowStep((int)Level91_NewGuideStep.提示引导结束);  // 判断 向后行走完成
                        }
                        break;
                    #endregion

                    case Level91_NewGuideStep.提示引导结束:
                        {
                            // Requires strict equality with 1, unlike the intro steps, which
                            // accept any non-zero scale.
                            if (Time.timeScale == 1)
                                this.SetAndShowStep((int)Level91_NewGuideStep.准备结束);
                        }
                        break;
                }
            }
        }
    }

    public void LoadRotationGuide()
    {
        // Resets the UI camera, stores Level_93 as the level name, then loads the SinglePlay
        // scene.
        UICamera.ResetEnableCamera();
        GlobalController.GetThis().SetLoadLevelName("Level_93");
        Application.LoadLevel("SinglePlay");
    }
}
