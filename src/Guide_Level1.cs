/*
 * Runs the first-level tutorial as a numbered step machine for the single-player scene. It has one
 * branch for tilt (gravity) control and one for virtual-stick control, chosen from the global
 * control-type setting. SetAndShowStep enters a step once, setting the prompt text, UI hints,
 * movement flags and the marker effect. StepShowing is meant to run every frame and moves to the
 * next step when the player's input, position or camera turn passes a threshold. Steps 0 to 6 go:
 * push forward, walk, pull back, walk back, rotate the camera, turn freely, then hand off to the
 * hall guide or to step 100, which wins the level. Timers, the start position and the camera-angle
 * totals are fields shared across steps, so Init must run before any step is shown.
 */
using UnityEngine;

/// <summary>
/// Derives from NewGuideManager, which supplies i_Step, f_LastTime, b_Init and b_Begin. f_LastTime
/// means seconds of correct input in steps 0 and 2, but degrees of camera turn in step 4.
/// </summary>
public class Guide_Level1 : NewGuideManager{


    private float f_CurTransitionTime=0f;                   // 记录当前透明度过渡时间
    /// <summary>
    /// After a 1 s sweep the hint pose is held for this 1.5 s before it snaps back, so one loop of
    /// the hint animation lasts about 2.5 s.
    /// </summary>
    private float f_MaxTransitionTime=1.5f;                 // 最大透明度渐变过渡时间
    private float f_CurRepeatlyDeltaTime=0f;                // 记录当前动画持续时间
    /// <summary>
    /// Length of one sweep. f_CurFactor reaches f_MaxFactor exactly when f_CurRepeatlyDeltaTime
    /// equals this value.
    /// </summary>
    private float f_MaxRepeatlyDeltaTime=1f;                // 动画持续时间
    /// <summary>
    /// Recomputed each animated frame as f_MaxFactor * elapsed / f_MaxRepeatlyDeltaTime. For
    /// example, 0.4 s gives 35 * 0.4 / 1 = 14.
    /// </summary>
    private float f_CurFactor=0f;                           // 每三组描述帧画面跳动，画面显示幅度
    /// <summary>
    /// Sweep size: 35 degrees of tilt in tilt steps 0 and 2, and 35 UI units of hand and knob
    /// travel in stick steps 0 and 2. Step 4 doubles the rate to 70 per second.
    /// </summary>
    private float f_MaxFactor=35f;                          // 动画幅度

    /// <summary>
    /// Compared with f_LastTime using &gt;. f_LastTime is not cleared when the input stops, so any
    /// 0.5 s total of correct direction within a step passes, not only a continuous hold.
    /// </summary>
    private float f_PassControlTime=0.5f;                   // 一个指示指导声明完成需要玩家进行操作持续的时间
    /// <summary>
    /// Step 4 sums absolute per-frame yaw changes into f_LastTime and passes once that sum exceeds
    /// 15 degrees.
    /// </summary>
    private float f_PassControlAngle=15f;                   // 一个指示指导声明完成需要玩家进行操作旋转的镜头角度

    /// <summary>
    /// Used both to place the marker effect 6 units along LevelDirection and as the distance the
    /// player must exceed from vec3_Position to finish steps 1 and 3.
    /// </summary>
    private float f_WalkDistance=6f;                        // 角色一次示范行走的距离
    /// <summary>
    /// Reference point for the walk checks. It is the spawn position from Init for step 1, then it
    /// is captured again on entering step 2, so step 3 measures from where the forward walk ended.
    /// </summary>
    private Vector3 vec3_Position;

    /// <summary>
    /// Step-5 total. Nothing in this class resets it, so it carries over if step 5 is entered again
    /// on the same instance.
    /// </summary>
    private float f_RotateCameraAngle = 0f;
    /// <summary>
    /// Main-camera yaw from the previous frame. It is set on entering steps 4 and 5, so the first
    /// per-frame difference leaves out any turning done before the step began.
    /// </summary>
    private float f_CameraLastFrameAngle=0f;

    private SinglePlayerController m_Player;
    private UI_NewGuide m_UI;

    /// <summary>
    /// Marker prefab created in step 1 and later moved rather than created again. Later steps
    /// therefore assume step 1 has run. It is destroyed in step 5 in tilt mode and in step 4 in
    /// stick mode.
    /// </summary>
    private GameObject m_Effect;

    /// <summary>
    /// Component read from Camera.main. Its b_TouchRotateCam flag decides whether touch dragging
    /// turns the view.
    /// </summary>
    private CameraSinglePlay m_Camera;

    /// <summary>
    /// Set once the step-6 reload has been requested. StepShowingGravity keeps running on later
    /// frames, and this flag stops it from calling LoadLevel again.
    /// </summary>
    private bool b_Reload;
    

    public Guide_Level1() : base()
    {
        
    }

    //初始化
	public override void Init (SinglePlayerController player, UI_NewGuide ui)
    {
        // 初始化部分依赖项
        m_Player = player;
        // Must be called before SetAndShowStep or StepShowing, because every step reads m_Player,
        // m_UI and m_Camera.
        m_UI = ui;

        // 指导初始化状态
        b_Init = true;

        // 禁止角色释放食物
        m_Player.b_FoodDrop = false;        //禁止角色释放食物

        // 记录角色一开始的位置
        vec3_Position = m_Player.transform.position;

        // 获得摄像机相关组件
        m_Camera = Camera.main.GetComponent<CameraSinglePlay>() as CameraSinglePlay;
        // Touch rotation stays off until step 4 turns it on, so the player cannot turn the view
        // during the movement steps.
        m_Camera.b_TouchRotateCam = false;

        // Hides the talking manager's object for the whole tutorial; nothing in this class turns
        // it back on.
        TalkingManager talkingManager = TalkingManager.GetTalkingManager();
        talkingManager.gameObject.SetActive(false);
    }

    //指定步骤
    public override void SetAndShowStep(int i)
    {
        // 设置步骤
        i_Step = i;

        // 判定操作方式
        switch (GlobalController.m_CurrentGameSettings.i_ControlType)
        {
            // Control type 0 selects the tilt handlers.
            case 0://重力感应
                ShowStepGravity();
                break;
            case 1://虚拟摇杆
                ShowStepVirtualStick();
                break;
            // Any value other than 0 or 1 also gets the stick tutorial rather than no tutorial.
            default:
                ShowStepVirtualStick();
                break;
        }
    }

    //步骤进行中
    public override void StepShowing ()
    {
        // 判定操作方式
        switch (GlobalController.m_CurrentGameSettings.i_ControlType)
        {
            // Uses the same selection as SetAndShowStep, so the per-frame handler works on the
            // steps that the matching entry handler set up.
            case 0:		//重力感应
                StepShowingGravity();
                break;
            case 1:		//虚拟摇杆
                StepShowingVirtualStick();
                break;
            default:
                StepShowingVirtualStick();
                break;
        }
    }


    /// 重力感应新手指导:  显示StepN
    public void ShowStepGravity()
    {
        // Runs once per step change. Step 100 has no per-frame case, so this call is all it does.
        // StepShowingGravity calls SetAndShowStep from inside its own switch, so a new step is set
        // up mid-frame and its per-frame case first runs on the next call.
        switch(i_Step)
        {
            // Steps 0, 2 and 4 clear all four direction flags while the hint is shown. Steps 1 and
            // 3 set b_PlayerControl and exactly one flag, and step 5 sets all four.
            case 0://0.向前倾斜设备控制角色前进
                // Hides the settings button for the tutorial. In this file it is shown again only
                // in the stick branch of step 6, when handing off to the hall guide.
                SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(false);// 进入步骤0隐藏设置按钮

                // 文本
                m_UI.SetTextNewGuide("向前倾斜设备控制角色前进");

                // UI界面
                m_UI.go_ArrowForward.SetActive(true);   //前进箭头
                m_UI.go_Pad.SetActive(true);            //手机模型
                m_UI.go_Hand03.SetActive(true);         //左手
                m_UI.go_Hand04.SetActive(true);         //右手

                // 角色状态
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;
                break;
            case 1://1.角色自动行走一段距离
                // 控制角色特效
                m_Effect = GameObject.Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01")) as GameObject;
                // Places the marker 6 units ahead along the forward axis of the scene object named
                // LevelDirection, raised 0.1. For example, a player at (0,0,0) facing (0,0,1) gets
                // the marker at (0,0.1,6).
                m_Effect.transform.localPosition = m_Player.transform.position+GameObject.Find("LevelDirection").transform.forward* f_WalkDistance+new Vector3(0f,0.1f,0f);

                // 初始化时间
                f_LastTime = 0;

                // 隐藏一些UI全部UI
                m_UI.ResetAllUI();

                // 设定角色自动行走
                m_Player.b_PlayerControl = true;
                // The step starts with f_LastTime at 0 and only b_GoForward set.
                // StepShowingGravity leaves the step once the distance from vec3_Position exceeds
                // f_WalkDistance.
                m_Player.b_GoForward = true;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;
                break;
            // Captures vec3_Position again and zeroes the rigidbody velocity. This way the
            // backward walk in step 3 is measured from where the player stopped, and the player
            // starts at rest.
            case 2://2.向后倾斜设备控制角色后退
                // 文本
                m_UI.SetTextNewGuide("向后倾斜设备控制角色后退");

                // 玩家坐标
                vec3_Position = m_Player.transform.position;

                // 角色处于停止状态
                m_Player.rigidbody.velocity = Vector3.zero;

                // 玩家操作行为
                f_LastTime = 0;

                // 玩家操作状态
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;

                // 显示相关UI
                m_UI.go_ArrowBack.SetActive(true);   //后退箭头
                m_UI.go_Pad.SetActive(true);            //手机模型
                m_UI.go_Hand03.SetActive(true);         //左手
                m_UI.go_Hand04.SetActive(true);         //右手
                break;
            // Moves the existing marker 6 units behind the current position, the opposite of step
            // 1. This needs m_Effect from step 1.
            case 3://3.角色自动后退一段距离
                // 控制角色特效
                m_Effect.transform.localPosition = m_Player.transform.position-GameObject.Find("LevelDirection").transform.forward * f_WalkDistance+ new Vector3(0f, 0.1f, 0f);

                // 重置玩家操作行为
                f_LastTime = 0;

                //隐藏一些UI全部UI
                m_UI.ResetAllUI();

                // 设定角色自动行走
                m_Player.b_PlayerControl = true;
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = true;
                break;
            // Turns on the touch rotation that Init turned off. From here f_LastTime counts
            // degrees, not seconds, and the stored yaw is set so the first frame adds only new
            // turning.
            case 4://4.拖动屏幕旋转镜头视角
                // 玩家触摸操作生效
                m_Camera.b_TouchRotateCam = true;
                
                // 文本
                m_UI.SetTextNewGuide("按住屏幕右下角拖动手指旋转镜头90度");
                

                // 角色处于停止状态
                m_Player.rigidbody.velocity = Vector3.zero;

                // 玩家操作行为
                f_LastTime = 0;

                // 玩家操作状态
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;

                // 显示相关UI
                m_UI.go_Pad.SetActive(true);            //手机模型
                m_UI.go_Hand01.SetActive(true);         //手指
                m_UI.go_Hand05.SetActive(true);         //直接拖动手指的

                // 相机上一帧角度
                f_CameraLastFrameAngle = Camera.main.transform.eulerAngles.y;
                break;
            // Tilt mode clears b_PlayerControl here, while stick mode sets it; both modes enable
            // all four direction flags. Setting the stored yaw again keeps the last turn from step
            // 4 out of the step-5 total.
            case 5://5.启动角色的操作
                // 删除角色特效
                Destroy(m_Effect);

                // 重置玩家操作行为
                f_LastTime = 0;

                // 隐藏一些UI全部UI
                m_UI.ResetAllUI();

                // 开放角色操作
                m_Player.b_PlayerControl = false;
                m_Player.b_GoForward = true;
                m_Player.b_GoLeft = true;
                m_Player.b_GoRight = true;
                m_Player.b_GoBack = true;

                // 相机上一帧角度
                f_CameraLastFrameAngle = Camera.main.transform.eulerAngles.y;
                break;
            // Hands off to the hall tutorial only when b_NewPlayerMention is set and the global
            // guide step is 105. Otherwise the level ends through step 100.
            case 6://文本交由大厅主控脚本控制
                // 文本
                m_UI.SetTextNewGuide("");

                // 隐藏UI
                m_UI.ResetAllUI();

                // 已完成下载资源，交给大厅主控脚本
                if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep==105)
                {
                    // Looks for UI_HallNewGuideManager on the parent of the single-mode UI. If
                    // none is found, only an error is logged and i_Step stays at 6, so the reload
                    // check in StepShowingGravity still runs.
                    if(SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>())
                    {
                        SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
                    }
                    else
                    {
                        Debug.LogError("New Guide Manager Not Found ! Info qlm . ");
                    }
                }
                else
                {
                    // 单人玩法中显示自己的新手指导又继续
                    SetAndShowStep(100);
                }
                break;
            // Ends the tutorial level as a win. Player cleanup (WinPrepare, DeleteAllFood) runs
            // before GameWin, and four DemoUIManager win elements are hidden after it.
            case 100:           // 名称：进入下一个引导关
                // 引导提示语
                m_UI.SetTextNewGuide("");

                // 胜利准备，删除所有食物
                m_Player.WinPrepare();
                m_Player.DeleteAllFood();

                // 游戏胜利
                SingleModeManager.GetThis().GetGameLoginc().GameWin();

                // 隐藏多余的界面元素
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_WinInfoBg.SetActive(false);
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinExp.SetActive(false);
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinIntegral.SetActive(false);
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinTime.SetActive(false);
            break;
        }
    }
    /// <summary>
    /// Per-frame tilt handler. It does nothing until both b_Init, set in Init, and b_Begin, which
    /// this class never sets, are true.
    /// </summary>
    public void StepShowingGravity()
    {
        if(b_Init && b_Begin)
        {
            switch(i_Step)
            {
                // The hands and pad tilt around x from 15 to 50 degrees while
                // f_CurRepeatlyDeltaTime runs from 0 to 1 s. For example, at 0.6 s the tilt is 15
                // + 35 * 0.6 = 36. After 1 s the pose freezes for 1.5 s, then snaps to 15 and the
                // loop restarts.
                case 0:
                    // 时间变化
                    f_CurRepeatlyDeltaTime += Time.deltaTime;

                    // 箭头向前变化 + 瞬间跳跃至起点
                    f_CurFactor = (f_MaxFactor * f_CurRepeatlyDeltaTime) / f_MaxRepeatlyDeltaTime;
                    // During the hold f_CurFactor keeps growing but is not applied, so the pose
                    // stays at the last frame that was in range.
                    if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime)
                    {
                        // 超出持续时间后的过渡
                        if ((f_CurTransitionTime += Time.deltaTime) > f_MaxTransitionTime)
                        {
                            // 当前过渡时间和当前动画持续时间进行清零
                            f_CurRepeatlyDeltaTime = 0f;
                            f_CurTransitionTime = 0f;

                            // 箭头恢复到初始位置
                            Vector3 vec = new Vector3(15f, 0f, 0f);
                            m_UI.go_Hand03.transform.eulerAngles = vec;
                            m_UI.go_Hand04.transform.eulerAngles = vec;
                            m_UI.go_Pad.transform.eulerAngles = vec;
                        }
                    }
                    else
                    {
                        // 箭头显示范围内不断变化
                        Vector3 vec = new Vector3(15f + f_CurFactor, 0f, 0f);
                        m_UI.go_Hand03.transform.eulerAngles = vec;
                        m_UI.go_Hand04.transform.eulerAngles = vec;
                        m_UI.go_Pad.transform.eulerAngles = vec;
                    }

                    // 玩家控制方向进来了，累计持续时间
                    if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_上 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右上 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左上)
                    {
                        // 累计玩家操作时间
                        f_LastTime += Time.deltaTime;
                    }
                    // Up, up-right and up-left all count toward the 0.5 s. At 60 frames per second
                    // that is about 30 frames with an accepted direction. The animation timer is
                    // cleared before moving on, so the next animated step starts its sweep from
                    // zero.
                    if (f_LastTime > f_PassControlTime)
                    {
                        // 重置
                        f_CurRepeatlyDeltaTime = 0f;

                        // 进行下一步
                        SetAndShowStep(1);
                    }
                    break;
                // Uses straight-line distance, so sideways drift also counts. The step ends on the
                // first frame the player is more than 6 units from vec3_Position.
                case 1:
                    // 玩家控制角色移动距离达到时完成i_Step=1
                    if ((vec3_Position - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep(2);
                    }
                    break;
                // Mirror of step 0: the tilt starts at 35 and falls by f_CurFactor to 0 over 1 s,
                // then snaps back to 35 after the hold. Down, down-left and down-right count as
                // correct input.
                case 2://2.向后倾斜设备控制角色后退
                    // 时间变化
                    f_CurRepeatlyDeltaTime += Time.deltaTime;

                    // 箭头向后变化 + 瞬间跳跃至起点
                    f_CurFactor = (f_MaxFactor * f_CurRepeatlyDeltaTime) / f_MaxRepeatlyDeltaTime;
                    if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime)
                    {
                        // 超出持续时间后的过渡
                        if ((f_CurTransitionTime += Time.deltaTime) > f_MaxTransitionTime)
                        {
                            // 当前过渡时间和当前动画持续时间进行清零
                            f_CurRepeatlyDeltaTime = 0f;
                            f_CurTransitionTime = 0f;

                            // 箭头恢复到初始位置
                            Vector3 vec = new Vector3(35f, 0f, 0f);
                            m_UI.go_Hand03.transform.eulerAngles = vec;
                            m_UI.go_Hand04.transform.eulerAngles = vec;
                            m_UI.go_Pad.transform.eulerAngles = vec;
                        }
                    }
                    else
                    {
                        // 箭头显示范围内不断变化
                        Vector3 vec = new Vector3(35f - f_CurFactor, 0f, 0f);
                        m_UI.go_Hand03.transform.eulerAngles = vec;
                        m_UI.go_Hand04.transform.eulerAngles = vec;
                        m_UI.go_Pad.transform.eulerAngles = vec;
                    }

                    // 玩家控制方向进入了，累计持续时间
                    if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_下 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左下 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右下)
                    {
                        // 累计玩家操作时间
                        f_LastTime += Time.deltaTime;
                    }
                    if (f_LastTime > f_PassControlTime)
                    {
                        // 重置
                        f_CurRepeatlyDeltaTime = 0f;

                        // 进行下一步
                        SetAndShowStep(3);
                    }
                    break;
                // Measures from the position captured on entering step 2, not from the spawn
                // point.
                case 3:
                    // 玩家控制角色移动距离达到时完成i_Step=3
                    if ((vec3_Position - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep(4);
                    }
                    break;
                // Hand05 slides along x from 50 to 120 in 1 s, twice the rate of steps 0 and 2 (2
                // * 35 * t). For example, at 0.25 s it is at 67.5.
                case 4:
                    // 时间变化
                    f_CurRepeatlyDeltaTime += Time.deltaTime;

                    // 箭头水平变化 + 瞬间跳跃至起点
                    f_CurFactor = (2f * f_MaxFactor * f_CurRepeatlyDeltaTime) / f_MaxRepeatlyDeltaTime;
                    if(f_CurRepeatlyDeltaTime>f_MaxRepeatlyDeltaTime)
                    {
                        // 超出持续时间后的过渡
                        if ((f_CurTransitionTime += Time.deltaTime) > f_MaxTransitionTime)
                        {
                            // 当前过渡时间和当前动画持续时间进行清零
                            f_CurRepeatlyDeltaTime=0f;
                            f_CurTransitionTime = 0f;

                            // 箭头恢复到初始位置
                            Vector3 vec = new Vector3(50f, -75f, 0f);
                            m_UI.go_Hand05.transform.localPosition=vec;
                        }
                    }
                    else
                    {
                        // 箭头显示范围内不断变化
                        Vector3 vec = new Vector3(50f + f_CurFactor, -75f, 0f);
                        m_UI.go_Hand05.transform.localPosition = vec;
                    }

                    // 摄像机转动角度累计
                    f_LastTime += System.Math.Abs(f_CameraLastFrameAngle - Camera.main.transform.eulerAngles.y);
                    // Updated only after the difference is taken, so the next frame compares
                    // against this frame's yaw.
                    f_CameraLastFrameAngle = Camera.main.transform.eulerAngles.y;

                    // For example, 4 degrees per frame gives totals of 4, 8, 12, 16 and passes on
                    // the fourth frame. eulerAngles.y lies between 0 and 360, so a frame that
                    // crosses 0, such as 359 to 1, adds 358 here, because this step has no filter.
                    if(f_LastTime>f_PassControlAngle)
                    {
                        // 重置
                        f_CurRepeatlyDeltaTime = 0f;

                        // 进行下一步
                        SetAndShowStep(5);
                    }
                    break;
                case 5://5.启动角色的操作
                    // 摄像机转动角度累计
                    if (System.Math.Abs(f_CameraLastFrameAngle - Camera.main.transform.eulerAngles.y)<10f)
                    {
                        // Frames that change by 10 degrees or more are skipped, which drops jumps
                        // across 0 such as 359 to 1 (difference 358). Tilt mode adds absolute
                        // values, so turning either way counts; at 3 degrees a frame the total
                        // reaches 90 after 30 frames.
                        f_RotateCameraAngle += System.Math.Abs(f_CameraLastFrameAngle - Camera.main.transform.eulerAngles.y);
                    }
                    
                    // Updated even on skipped frames, so one large jump is not counted on the next
                    // frame either.
                    f_CameraLastFrameAngle = Camera.main.transform.eulerAngles.y;

                    if (System.Math.Abs(f_RotateCameraAngle)>=90f)
                    {
                        // 进行下一步
                        SetAndShowStep(6);
                    }
                    break;
                // While the step-6 hand-off condition holds and no object named Panel_Option
                // exists, this reloads the SinglePlay scene once.
                case 6:

                    // 新手指导运行时，如果新手指导也没有终止（有其它地方的新手指导），重新加载关卡 
                    if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep == 105 && !GameObject.Find("Panel_Option") && !b_Reload)
                    {
                        b_Reload = true;
                        Application.LoadLevel("SinglePlay");
                    }
                    break;
            }
        }
    }
    /// 虚拟摇杆新手指导:  显示StepN
    public void ShowStepVirtualStick()
    {
        // Uses the same step numbers as the tilt branch with stick-specific hints. The stick
        // variant also shows the stick and its background in steps 0 and 2.
        switch(i_Step)
        {
            case 0://0.向前推动虚拟摇杆前进
                SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(false);// 进入步骤0隐藏设置按钮

                // 文本
                m_UI.SetTextNewGuide("按住屏幕左下角向前推动摇杆控制角色前进");

                // UI界面
                m_UI.go_ArrowForward.SetActive(true);   //前进箭头
                m_UI.go_Pad.SetActive(true);            //手机模型
                m_UI.go_Hand02.SetActive(true);         //左手
                m_UI.go_Hand05.SetActive(true);         //右手
                m_UI.go_VirtualStick.SetActive(true);   //虚拟摇杆
                m_UI.go_VirtualBg.SetActive(true);      //虚拟摇杆背景

                // 角色状态
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;
                break;
            case 1://1.角色自动行走一段距离
                // 控制角色特效
                m_Effect = GameObject.Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01")) as GameObject;
                // Same placement as tilt step 1: 6 units ahead along LevelDirection and 0.1 up.
                m_Effect.transform.localPosition = m_Player.transform.position + GameObject.Find("LevelDirection").transform.forward * f_WalkDistance + new Vector3(0f, 0.1f, 0f);

                // 初始化时间
                f_LastTime = 0;

                // 隐藏一些UI全部UI
                m_UI.ResetAllUI();

                // 设定角色自动行走
                m_Player.b_PlayerControl = true;
                m_Player.b_GoForward = true;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;
                break;
            // Unlike the tilt branch, the marker is moved behind the player here, on entering step
            // 2, rather than in step 3. The velocity is zeroed before vec3_Position is captured.
            case 2://2.向后拉动虚拟摇杆后退
                // 文本
                m_UI.SetTextNewGuide("按住屏幕左下角向后推动摇杆控制角色后退");

                // 角色处于停止状态
                m_Player.rigidbody.velocity = Vector3.zero;

                // 玩家坐标
                vec3_Position = m_Player.transform.position;

                // 玩家操作行为
                f_LastTime = 0;

                // 玩家操作状态
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;

                // 显示相关UI
                m_UI.go_VirtualStick.SetActive(true);   //虚拟摇杆
                m_UI.go_VirtualBg.SetActive(true);      //虚拟摇杆背景

                m_UI.go_ArrowBack.SetActive(true);   //后退箭头
                m_UI.go_Pad.SetActive(true);            //手机模型
                m_UI.go_Hand02.SetActive(true);         //左手
                m_UI.go_Hand05.SetActive(true);         //右手

                // 控制角色特效
                m_Effect.transform.localPosition = m_Player.transform.position - GameObject.Find("LevelDirection").transform.forward * f_WalkDistance + new Vector3(0f, 0.1f, 0f);

                break;
            // Only switches on the backward walk; the marker and vec3_Position were already set in
            // step 2.
            case 3://3.角色自动后退一段距离
                // 重置玩家操作行为
                f_LastTime = 0;

                //隐藏一些UI全部UI
                m_UI.ResetAllUI();

                // 设定角色自动行走
                m_Player.b_PlayerControl = true;
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = true;
                break;
            // Destroys the marker as camera practice begins, one step earlier than the tilt branch
            // does.
            case 4://4.拖动屏幕旋转镜头视角
                // 删除角色特效
                Destroy(m_Effect);

                // 玩家触摸操作生效
                m_Camera.b_TouchRotateCam = true;

                // 文本
                m_UI.SetTextNewGuide("按住屏幕右下角向右拖动手指旋转镜头");

                // 角色处于停止状态
                m_Player.rigidbody.velocity = Vector3.zero;

                // 玩家操作行为
                f_LastTime = 0;

                // 玩家操作状态
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;

                // 显示相关UI
                m_UI.go_Pad.SetActive(true);            //手机模型
                m_UI.go_Hand01.SetActive(true);         //手指
                m_UI.go_Hand05.SetActive(true);         //直接拖动手指的

                // 相机上一帧角度
                f_CameraLastFrameAngle = Camera.main.transform.eulerAngles.y;
                break;
            case 5://5.启动角色的操作
                
                // 重置玩家操作行为
                f_LastTime = 0;

                // 隐藏一些UI全部UI
                m_UI.ResetAllUI();

                // 开放角色操作
                m_Player.b_PlayerControl = true;
                // Sets b_PlayerControl to true, unlike tilt step 5, together with all four
                // direction flags.
                m_Player.b_GoForward = true;
                m_Player.b_GoLeft = true;
                m_Player.b_GoRight = true;
                m_Player.b_GoBack = true;

                // 相机上一帧角度
                f_CameraLastFrameAngle = Camera.main.transform.eulerAngles.y;
                break;
            // Hands off to the hall only when the global guide step is 101. On Android and iPhone
            // it first changes the global step to 105, so ShowStep receives 105 there and 101 on
            // other platforms.
            case 6://文本交由大厅主控脚本控制
                // 文本
                m_UI.SetTextNewGuide("");

                // 隐藏UI
                m_UI.ResetAllUI();

                // 已完成下载资源，交给大厅主控脚本
                if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep == 101)
                {
                    // SetNewGuideDone(0) is called after this lookup whether or not the manager
                    // was found. The settings button is shown again only when it was found.
                    if (SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>())
                    {
                        // 移动平台直接进入下一指导步骤
                        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            GlobalController.m_CurrentGameSettings.i_NewGuideStep = 105;
                        }
                        // 所有控制方式统一进行按键开启
                        SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(true);

                        // 新手引导告知大厅新手指导结束，生成资源，开启动画等
                        SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
                    }
                    else
                    {
                        Debug.LogError("New Guide Manager Not Found ! Info qlm . ");
                    }

                    // 向服务器发送新手指导结束的信号
                    SingleModeManager.GetThis().GetGameLoginc().SetNewGuideDone(0);
                }
                else
                {
                    // 单人玩法中显示自己的新手指导又继续
                    SetAndShowStep(100);
                }
                break;
            // Same win sequence as tilt step 100.
            case 100:           // 名称：进入下一个引导关
                // 引导提示语
                m_UI.SetTextNewGuide("");

                // 胜利准备，删除所有食物
                m_Player.WinPrepare();
                m_Player.DeleteAllFood();

                // 游戏胜利
                SingleModeManager.GetThis().GetGameLoginc().GameWin();

                // 隐藏多余的界面元素
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_WinInfoBg.SetActive(false);
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinExp.SetActive(false);
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinIntegral.SetActive(false);
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinTime.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Per-frame stick handler under the same b_Init and b_Begin guard. It has no case 6, so once
    /// step 6 is entered nothing more happens here and no scene reload takes place.
    /// </summary>
    public void StepShowingVirtualStick()
    {
        if(b_Init && b_Begin)
        {
            switch(i_Step)
            {
                // Hand05 rises from y -57 to -22 and the stick knob from y 0 to 35 over 1 s; for
                // example, at 0.5 s the knob is at 17.5. After the 1.5 s hold both snap back.
                case 0:
                    // 时间变化
                    f_CurRepeatlyDeltaTime += Time.deltaTime;

                    // 箭头向前变化 + 瞬间跳跃至起点
                    f_CurFactor = (1f * f_MaxFactor * f_CurRepeatlyDeltaTime) / f_MaxRepeatlyDeltaTime;
                    if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime)
                    {
                        // 超出持续时间后的过渡
                        if ((f_CurTransitionTime += Time.deltaTime) > f_MaxTransitionTime)
                        {
                            // 当前过渡时间和当前动画持续时间进行清零
                            f_CurRepeatlyDeltaTime = 0f;
                            f_CurTransitionTime = 0f;

                            // 箭头恢复到初始位置
                            Vector3 vec = new Vector3(-50f, -57f, 0f);
                            m_UI.go_Hand05.transform.localPosition = vec;
                            m_UI.go_VirtualStick.transform.localPosition = new Vector3( -107f, 0f, 0f);
                        }
                    }
                    else
                    {
                        // 箭头显示范围内不断变化
                        Vector3 vec = new Vector3(-50f, -57f + f_CurFactor, 0f);
                        m_UI.go_Hand05.transform.localPosition = vec;
                        m_UI.go_VirtualStick.transform.localPosition = new Vector3(-107f, f_CurFactor, 0f);
                    }

                    // 玩家控制方向进来了，累计持续时间
                    if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_上)
                    {
                        // 累计玩家操作时间
                        f_LastTime += Time.deltaTime;
                    }
                    // Only the exact up direction counts here, not the diagonals that tilt mode
                    // accepts.
                    if (f_LastTime > f_PassControlTime)
                    {
                        // 重置
                        f_CurRepeatlyDeltaTime = 0f;

                        // 进行下一步
                        SetAndShowStep(1);
                    }
                    break;
                // Same straight-line distance test as tilt step 1.
                case 1:
                    // 玩家控制角色移动距离达到时完成i_Step=1
                    if ((vec3_Position - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep(2);
                    }
                    break;
                // Mirror of step 0: the hand moves to y -92 and the knob to -35. Only exact down
                // counts toward the 0.5 s.
                case 2:
                    // 时间变化
                    f_CurRepeatlyDeltaTime += Time.deltaTime;

                    // 箭头向后变化 + 瞬间跳跃至起点
                    f_CurFactor = (1f * f_MaxFactor * f_CurRepeatlyDeltaTime) / f_MaxRepeatlyDeltaTime;
                    if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime)
                    {
                        // 超出持续时间后的过渡
                        if ((f_CurTransitionTime += Time.deltaTime) > f_MaxTransitionTime)
                        {
                            // 当前过渡时间和当前动画持续时间进行清零
                            f_CurRepeatlyDeltaTime = 0f;
                            f_CurTransitionTime = 0f;

                            // 箭头恢复到初始位置
                            Vector3 vec = new Vector3(-50f, -57f, 0f);
                            m_UI.go_Hand05.transform.localPosition = vec;
                            m_UI.go_VirtualStick.transform.localPosition = new Vector3( -107f, 0f, 0f);
                        }
                    }
                    else
                    {
                        // 箭头显示范围内不断变化
                        Vector3 vec = new Vector3( -50f, -57f - f_CurFactor, 0f);
                        m_UI.go_Hand05.transform.localPosition = vec;
                        m_UI.go_VirtualStick.transform.localPosition = new Vector3( -107f, -f_CurFactor, 0f);
                    }

                    // 玩家控制方向进入了，累计持续时间
                    if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_下)
                    {
                        // 累计玩家操作时间
                        f_LastTime += Time.deltaTime;
                    }
                    if (f_LastTime > f_PassControlTime)
                    {
                        // 重置
                        f_CurRepeatlyDeltaTime = 0f;

                        // 进行下一步
                        SetAndShowStep(3);
                    }
                    break;
                case 3:
                    // 玩家控制角色移动距离达到时完成i_Step=3
                    if ((vec3_Position - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep(4);
                    }
                    break;
                // Same as tilt step 4, including the unfiltered degree total that must exceed 15.
                case 4:
                    // 时间变化
                    f_CurRepeatlyDeltaTime += Time.deltaTime;

                    // 箭头水平变化 + 瞬间跳跃至起点
                    f_CurFactor = (2f * f_MaxFactor * f_CurRepeatlyDeltaTime) / f_MaxRepeatlyDeltaTime;
                    if(f_CurRepeatlyDeltaTime>f_MaxRepeatlyDeltaTime)
                    {
                        // 超出持续时间后的过渡
                        if ((f_CurTransitionTime += Time.deltaTime) > f_MaxTransitionTime)
                        {
                            // 当前过渡时间和当前动画持续时间进行清零
                            f_CurRepeatlyDeltaTime=0f;
                            f_CurTransitionTime = 0f;

                            // 箭头恢复到初始位置
                            Vector3 vec = new Vector3(50f, -75f, 0f);
                            m_UI.go_Hand05.transform.localPosition=vec;
                        }
                    }
                    else
                    {
                        // 箭头显示范围内不断变化
                        Vector3 vec = new Vector3(50f + f_CurFactor, -75f, 0f);
                        m_UI.go_Hand05.transform.localPosition = vec;
                    }

                    // 摄像机转动角度累计
                    f_LastTime += System.Math.Abs(f_CameraLastFrameAngle - Camera.main.transform.eulerAngles.y);
                    f_CameraLastFrameAngle = Camera.main.transform.eulerAngles.y;

                    if(f_LastTime>f_PassControlAngle)
                    {
                        // 重置
                        f_CurRepeatlyDeltaTime = 0f;

                        // 进行下一步
                        SetAndShowStep(5);
                    }
                    break;
                case 5://5.启动角色的操作
                    // 摄像机转动角度累计
                    if (System.Math.Abs(f_CameraLastFrameAngle - Camera.main.transform.eulerAngles.y)<10f)
                    {
                        // Adds the signed change (last minus current), so opposite turns cancel:
                        // 45 degrees one way and then 45 back leaves a total near 0. The step ends
                        // only when the net turn reaches 90 in either direction, which Math.Abs
                        // checks below.
                        f_RotateCameraAngle += f_CameraLastFrameAngle - Camera.main.transform.eulerAngles.y;
                    }
                    
                    f_CameraLastFrameAngle = Camera.main.transform.eulerAngles.y;

                    if (System.Math.Abs(f_RotateCameraAngle)>=90f)
                    {
                        // 进行下一步
                        SetAndShowStep(6);
                    }
                    break;
            }
        }
    }
}
