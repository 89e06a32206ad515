/*
 * Runs a tilt-control movement tutorial as a step machine. SetAndShowStep stores the step in
 * i_Step and runs that step's one-time setup in ShowStepGravity. StepShowing is called repeatedly
 * and checks the current step's exit condition in StepShowingGravity. Init must run first: it sets
 * b_Init and records the player, UI, start position and current control type. The player learns
 * forward and then backward movement. Each phase loops a tilting hand-and-pad animation until the
 * stick is held the right way, then waits until the player walks past f_WalkDistance. The final
 * steps restore the saved control type and trigger the win.
 */
using UnityEngine;

public class Guide_Level91 : NewGuideManager
{
    /// <summary>
    /// The members are cast from i_Step as values 0 to 8, and the code calls SetAndShowStep(8)
    /// directly to reach 结束, so inserting or reordering members shifts every step.
    /// </summary>
    enum Level91_NewGuideStep
    {
        弹出任务描述,
        显示底部新手引导介绍,
        弹出向前操作引导图,
        玩家可向前操作,
        弹出向后操作引导图,
        玩家可以向后操作,
        提示引导结束,
        准备结束,
        结束
    }

    /// <summary>
    /// Animation timers: f_CurRepeatlyDeltaTime drives the tilt sweep, f_CurTransitionTime measures
    /// the pause after it, and f_CurFactor holds the current sweep offset in degrees.
    /// </summary>
    float f_CurTransitionTime = 0.0f;
    float f_CurRepeatlyDeltaTime = 0.0f;
    float f_CurFactor = 0.0f;

    /// <summary>
    /// Reference point for the walk-distance checks; Init sets it, and it is set again when the
    /// backward phase starts.
    /// </summary>
    Vector3 vec3_Position;
    float f_RotateCameraAngle = 0.0f;
    float f_CameraLastFrameAngle = 0.0f;

    /// <summary>
    /// These are public, so Unity serializes them, and values set in the Inspector replace these
    /// initializers.
    /// </summary>
    public float f_MaxTransitionTime = 1.5f;
    public float f_MaxRepeatlyDeltaTime = 1f;
    /// <summary>
    /// With f_MaxRepeatlyDeltaTime at 1 s, the sweep adds up to 35 degrees over one second,
    /// followed by a pause of f_MaxTransitionTime (1.5 s).
    /// </summary>
    public float f_MaxFactor = 35;

    /// <summary>
    /// f_PassControlTime is the total time the stick must point the right way; f_WalkDistance is
    /// both how far the player must walk and how far from the player the light effect is placed.
    /// </summary>
    public float f_PassControlTime = 0.5f;
    public float f_PassControlAngle = 15.0f;
    public float f_WalkDistance = 10;

    SinglePlayerController m_Player;
    UI_NewGuide m_UI;

    /// <summary>
    /// Created in the forward-walk step and only moved in the backward-walk step, so the backward
    /// step depends on the forward one having run first.
    /// </summary>
    GameObject m_Effect;

    GameObject go_Coin1;
    Vector3 vec3_Coin1;
    GameObject go_Coin2;
    Vector3 vec3_Coin2;

    CameraSinglePlay m_Camera;

    bool b_Reload;

    /// <summary>
    /// Control type in effect before the tutorial; it is restored at 提示引导结束.
    /// </summary>
    int controlway;

    public override void Init(SinglePlayerController player, UI_NewGuide ui)
    {
        m_Player = player;
        m_UI = ui;

        b_Init = true;

        m_Player.b_FoodDrop = false;

        vec3_Position = m_Player.transform.position;

        m_Camera = Camera.main.GetComponent<CameraSinglePlay>();
        m_Camera.b_TouchRotateCam = false;

        // Saves the current control type, then forces type 0 for the tutorial. ChangeGameControl
        // is followed by cls_Player.SetController here and again at restore time, so keep the two
        // calls paired.
        controlway = GlobalController.m_CurrentGameSettings.i_ControlType;

        GlobalController.GetThis().ChangeGameControl(0);

        cls_Player.SetController();

        TalkingManager.GetTalkingManager().gameObject.SetActive(false);

        SingleModeManager.GetThis().m_UI.panel_PlayerScore.SetActive(false);

        // Fixed world positions where a pair of coins is spawned at the start of each phase.
        vec3_Coin1 = new Vector3(-8, 0.1f, 1);
        vec3_Coin2 = new Vector3(-5, 0.1f, 1);

        SingleModeManager.GetThis().m_UI.b_ShowPropsInfo = false;
    }

    /// <summary>
    /// Every step change goes through here, so a step's setup runs once, at the moment of the
    /// change, rather than every frame.
    /// </summary>
    public override void SetAndShowStep(int i)
    {
        i_Step = i;
        ShowStepGravity();
    }

    public override void StepShowing()
    {
        StepShowingGravity();
    }


    public void ShowStepGravity()
    {
        switch ((Level91_NewGuideStep)i_Step)
        {
            case Level91_NewGuideStep.弹出任务描述:
                m_UI.ShowGuideText3("新手指引", "欢迎来到体感操作教程。");
                break;
            case Level91_NewGuideStep.显示底部新手引导介绍:
                m_UI.ShowGuideText("教学目标：", "欢迎来到操作教学，你将学习如何使用摇杆来控制角色行走。");
                break;
            case Level91_NewGuideStep.弹出向前操作引导图:
                // Hides the settings button, spawns both coins and shows the forward arrow with
                // the hand and pad art. It also clears all four movement flags for the duration of
                // the animation.
                SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(false);
                go_Coin1 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin1.x, vec3_Coin1.y, vec3_Coin1.z);
                go_Coin2 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin2.x, vec3_Coin2.y, vec3_Coin2.z);

                m_UI.SetTextNewGuide("向前倾斜设备控制角色前进");
                m_UI.go_ArrowForward.SetActive(true);

                m_UI.go_Pad.SetActive(true);
                m_UI.go_Hand03.SetActive(true);
                m_UI.go_Hand04.SetActive(true);

                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;

                break;
            case Level91_NewGuideStep.玩家可向前操作:
                // Loads the light effect and places it f_WalkDistance along the forward axis of
                // the LevelDirection object, raised 0.1. With the default of 10, it lands 10 units
                // ahead of the player.
                m_Effect =(GameObject) GameObject.Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01"));
                m_Effect.transform.localPosition = m_Player.transform.position + GameObject.Find("LevelDirection").transform.forward * f_WalkDistance + new Vector3(0, 0.1f, 0);

                // Clears the hold timer used by the previous step; of the four movement flags,
                // only b_GoForward is set.
                f_LastTime = 0;

                m_UI.ResetAllUI();

                m_Player.b_PlayerControl = true;
                m_Player.b_GoForward = true;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;

               
                break;
            case Level91_NewGuideStep.弹出向后操作引导图:
                m_UI.SetTextNewGuide("向后倾斜设备控制角色后退");

                // Spawns a fresh pair of coins at the same positions; go_Coin1 and go_Coin2 now
                // refer to the new objects.
                go_Coin1 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin1.x, vec3_Coin1.y, vec3_Coin1.z);
                go_Coin2 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin2.x, vec3_Coin2.y, vec3_Coin2.z);


                // Re-anchors the distance check at the player's current spot and zeroes its
                // rigidbody velocity, so the backward walk is measured from where the forward walk
                // ended.
                vec3_Position = m_Player.transform.position;
                m_Player.rigidbody.velocity = Vector3.zero;
                
                f_LastTime = 0;

                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = false;

                m_UI.go_ArrowBack.SetActive(true);

                m_UI.go_Pad.SetActive(true);
                m_UI.go_Hand03.SetActive(true);
                m_UI.go_Hand04.SetActive(true);
            
                break;
            case Level91_NewGuideStep.玩家可以向后操作:
                // Moves the existing effect to f_WalkDistance behind the player along
                // LevelDirection; m_Effect must already exist from 玩家可向前操作.
                m_Effect.transform.localPosition = m_Player.transform.position - GameObject.Find("LevelDirection").transform.forward * f_WalkDistance + new Vector3(0, 0.1f, 0);

                f_LastTime = 0;

                m_UI.ResetAllUI();

                m_Player.b_PlayerControl = true;
                m_Player.b_GoForward = false;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = true;
              
                break;
            case Level91_NewGuideStep.提示引导结束:
                m_UI.SetTextNewGuide(string.Empty);
                m_UI.ResetAllUI();

                // Restores the control type saved in Init.
                GlobalController.GetThis().ChangeGameControl(controlway);
                cls_Player.SetController();
             
                m_UI.ShowGuideText3(string.Empty, "恭喜你！你已经完成体感操作教程！。" );
              
                break;
            // Forwards at once to 结束 (value 8), so a single SetAndShowStep call for this step ends
            // with i_Step at 8 and the win sequence already run.
            case Level91_NewGuideStep.准备结束:
                SetAndShowStep(8);
                break;
            case Level91_NewGuideStep.结束:
                m_UI.SetTextNewGuide(string.Empty);

                // Win sequence: prepare the player, remove its food, call GameWin, then deactivate
                // four DemoUIManager objects. The deactivations come after GameWin, so they are
                // the last change made to those objects in this step.
                m_Player.WinPrepare();
                m_Player.DeleteAllFood();
                SingleModeManager.GetThis().GetGameLoginc().GameWin(); 

                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_WinInfoBg.SetActive(false);

                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinExp.SetActive(false);
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinIntegral.SetActive(false);
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_GameWinTime.SetActive(false);
                break;
        }
    }

    public void StepShowingGravity()
    {
        // Nothing advances until Init has set b_Init and b_Begin is true; b_Begin is not set in
        // this class.
        if (b_Init && b_Begin)
        {
            switch ((Level91_NewGuideStep)i_Step)
            {
                case Level91_NewGuideStep.弹出任务描述:
                    // Advances on the first call where Time.timeScale is nonzero, so the step
                    // stays put while time is stopped.
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep((int)Level91_NewGuideStep.显示底部新手引导介绍);
                    }
                    break;
                case Level91_NewGuideStep.显示底部新手引导介绍:
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep((int)Level91_NewGuideStep.弹出向前操作引导图);
                    }
                    break;
                case Level91_NewGuideStep.弹出向前操作引导图:
                    // During the first f_MaxRepeatlyDeltaTime seconds the tilt is 15 +
                    // f_CurFactor: 15 + 35 × 0.5 = 32.5 degrees at 0.5 s and 50 at 1 s. After that
                    // the angle is left alone until f_CurTransitionTime passes
                    // f_MaxTransitionTime. Then both timers reset and the art snaps back to 15.
                    f_CurRepeatlyDeltaTime += Time.deltaTime;

                    f_CurFactor = f_MaxFactor * f_CurRepeatlyDeltaTime / f_MaxRepeatlyDeltaTime;

                    if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime * 1f)
                    {
                        if ((f_CurTransitionTime += Time.deltaTime) > f_MaxTransitionTime)
                        {
                            f_CurRepeatlyDeltaTime = 0.0f;
                            f_CurTransitionTime = 0.0f;

                            Vector3 _vec = new Vector3(15, 0, 0);
                            m_UI.go_Hand03.transform.eulerAngles = _vec;
                            m_UI.go_Hand04.transform.eulerAngles = _vec;
                            m_UI.go_Pad.transform.eulerAngles = _vec;
                        }
                    }
                    else
                    {
                        Vector3 _vec2 = new Vector3(15.0f + f_CurFactor, 0, 0);
                        m_UI.go_Hand03.transform.eulerAngles = _vec2;
                        m_UI.go_Hand04.transform.eulerAngles = _vec2;
                        m_UI.go_Pad.transform.eulerAngles = _vec2;
                    }


                    // f_LastTime grows only while the stick points up, upper-right or upper-left,
                    // and it is not cleared on release, so several short holds can add up to the
                    // required 0.5 s.
                    if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_上 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右上 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左上)
                    {
                        
                        f_LastTime += Time.deltaTime;
                    }

                    if (f_LastTime > f_PassControlTime)
                    {
                        // Restarts the sweep timer so the next animation begins from its starting
                        // angle.
                        f_CurRepeatlyDeltaTime = 0.0f;

                        SetAndShowStep((int)Level91_NewGuideStep.玩家可向前操作);
                    }

                    break;
                case Level91_NewGuideStep.玩家可向前操作:
                    // Passes once the straight-line distance from vec3_Position exceeds
                    // f_WalkDistance, whatever the direction of travel.
                    if ((vec3_Position - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep((int)Level91_NewGuideStep.弹出向后操作引导图);
                    }
                    break;
                case Level91_NewGuideStep.弹出向后操作引导图:
                    // Same timing as the forward animation, but the sweep goes down from 35: 35 −
                    // 17.5 = 17.5 degrees at 0.5 s and 0 at 1 s. After the pause it snaps back to
                    // 35.
                    f_CurRepeatlyDeltaTime += Time.deltaTime;

                    f_CurFactor = f_MaxFactor * f_CurRepeatlyDeltaTime / f_MaxRepeatlyDeltaTime;

                    if (f_CurRepeatlyDeltaTime > f_MaxRepeatlyDeltaTime)
                    {
                        if ((f_CurTransitionTime += Time.deltaTime) > f_MaxTransitionTime)
                        {
                            f_CurRepeatlyDeltaTime = 0.0f;
                            f_CurTransitionTime = 0.0f;

                            Vector3 _vec = new Vector3(35.0f, 0, 0);

                            m_UI.go_Hand03.transform.eulerAngles = _vec;
                            m_UI.go_Hand04.transform.eulerAngles = _vec;
                            m_UI.go_Pad.transform.eulerAngles = _vec;
                            
                        }
                    }
                    else
                    {
                        Vector3 _vec2 = new Vector3(35.0f - f_CurFactor, 0, 0);

                        m_UI.go_Hand03.transform.eulerAngles = _vec2;
                        m_UI.go_Hand04.transform.eulerAngles = _vec2;
                        m_UI.go_Pad.transform.eulerAngles = _vec2;
                    }



                     // Counts time with the stick pointing down, lower-left or lower-right;
                     // f_LastTime was cleared when this step began.
                     if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_下 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左下 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右下)
                    {

                        f_LastTime += Time.deltaTime;
                    }

                    if (f_LastTime > f_PassControlTime)
                    {
                        f_CurRepeatlyDeltaTime = 0.0f;

                        SetAndShowStep((int)Level91_NewGuideStep.玩家可以向后操作);
                    }


                    break;
                case Level91_NewGuideStep.玩家可以向后操作:
                    // Distance here is measured from the spot recorded when the backward phase
                    // began.
                    if ((vec3_Position - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep((int)Level91_NewGuideStep.提示引导结束);
                    }
                    break;
                case Level91_NewGuideStep.提示引导结束:
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep((int)Level91_NewGuideStep.准备结束);
                    }
                    break;
                case Level91_NewGuideStep.准备结束:
                    if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep == 105
                        &&  GameObject.Find("Panel_Option")==null
                       &&!b_Reload)
                    {
                        b_Reload = true;

                        Application.LoadLevel("SinglePlay");
                    }
                    break;
            }
        }
    }
}
