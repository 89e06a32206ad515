/*
 * Runs a forward-then-backward tilt tutorial. SetAndShowStep writes i_Step and immediately runs
 * that step's setup in ShowStepGravity. StepShowing, called over and over once Init and b_Begin
 * allow it, tests the current step and moves on. Each phase animates a tilting hand and pad until
 * the stick is held the right way for long enough, then waits until the player has walked more
 * than f_WalkDistance. At the end, the control type recorded in Init is restored and the win
 * sequence runs. The tuning values here are private, so the Inspector cannot change them.
 */
using UnityEngine;

public class Guide_Level92 : NewGuideManager
{
    /// <summary>
    /// The switches cast i_Step to this enum, and step 准备结束 calls SetAndShowStep(8) by number, so
    /// the member order must stay 0 to 8 as listed.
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
    /// State for the looping guide animation: sweep time, pause time, and the current angle offset
    /// derived from the sweep time.
    /// </summary>
    float f_CurTransitionTime = 0.0f;
    float f_CurRepeatlyDeltaTime = 0.0f;
    float f_CurFactor = 0.0f;

    /// <summary>
    /// Start point for the distance checks, taken in Init and taken again as the backward phase
    /// begins.
    /// </summary>
    Vector3 vec3_Position;
    float f_RotateCameraAngle = 0.0f;
    float f_CameraLastFrameAngle = 0.0f;

    /// <summary>
    /// Sweep length, pause length and sweep range: 35 degrees spread over 1 s, then a 1.5 s hold.
    /// </summary>
    float f_MaxTransitionTime = 1.5f;
    float f_MaxRepeatlyDeltaTime = 1f;
    float f_MaxFactor = 35;

    /// <summary>
    /// Hold time needed on the stick, and the walk length that also sets how far from the player
    /// the effect marker is placed.
    /// </summary>
    float f_PassControlTime = 0.5f;
    float f_PassControlAngle = 15.0f;
    float f_WalkDistance = 10;

    SinglePlayerController m_Player;
    UI_NewGuide m_UI;

    /// <summary>
    /// The marker effect is instantiated only when forward walking begins and reused, moved, for
    /// backward walking.
    /// </summary>
    GameObject m_Effect;

    GameObject go_Coin1;
    Vector3 vec3_Coin1;
    GameObject go_Coin2;
    Vector3 vec3_Coin2;

    CameraSinglePlay m_Camera;

    bool b_Reload;

    /// <summary>
    /// Holds the player's control type from before the tutorial so it can be put back at the end.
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

        // Records the current control type and switches to type 0. The same ChangeGameControl then
        // cls_Player.SetController pair runs again when the type is restored.
        controlway = GlobalController.m_CurrentGameSettings.i_ControlType;

        GlobalController.GetThis().ChangeGameControl(0);

        cls_Player.SetController();

        TalkingManager.GetTalkingManager().gameObject.SetActive(false);

        SingleModeManager.GetThis().m_UI.panel_PlayerScore.SetActive(false);

        // Coin spawn points, used once for each phase.
        vec3_Coin1 = new Vector3(-8, 0.1f, 1);
        vec3_Coin2 = new Vector3(-5, 0.1f, 1);

        SingleModeManager.GetThis().m_UI.b_ShowPropsInfo = false;
    }

    /// <summary>
    /// Single entry point for changing steps; the setup in ShowStepGravity runs right away, within
    /// this call.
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
                // Forward phase intro: the settings button is hidden, two coins appear, and the
                // arrow, pad and hands show. Every movement flag is turned off while the player
                // watches.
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
                // The marker goes f_WalkDistance ahead along LevelDirection's forward vector, 0.1
                // above the player; with the default values it sits 10 units away.
                m_Effect = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Effect/E_Panda_Light_01"));
                m_Effect.transform.localPosition = m_Player.transform.position + GameObject.Find("LevelDirection").transform.forward * f_WalkDistance + new Vector3(0, 0.1f, 0);

                // Starts the next hold count from zero and enables only forward movement.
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

                // A second pair of coins is created, replacing the references to the first pair.
                go_Coin1 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin1.x, vec3_Coin1.y, vec3_Coin1.z);
                go_Coin2 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Coin, vec3_Coin2.x, vec3_Coin2.y, vec3_Coin2.z);


                // Taking a new start point and stopping the rigidbody here means the backward
                // distance counts from wherever the forward walk stopped.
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
                // Reuses m_Effect, placing it f_WalkDistance behind the player; this relies on the
                // forward-walk step having created it.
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

                // Returns the control type to the one saved in Init.
                GlobalController.GetThis().ChangeGameControl(controlway);
                cls_Player.SetController();

                m_UI.ShowGuideText3(string.Empty, "恭喜你！你已经完成体感操作教程！。");

                break;
            // Hands off immediately to step 8, 结束, inside the same call.
            case Level91_NewGuideStep.准备结束:
                SetAndShowStep(8);
                break;
            case Level91_NewGuideStep.结束:
                m_UI.SetTextNewGuide(string.Empty);

                // Ends the level: player prep, food removal and GameWin, after which four objects
                // on DemoUIManager are hidden; the hiding follows GameWin, so it is the last
                // change this step makes to them.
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
        // Steps only progress after Init has set b_Init and while b_Begin is true.
        if (b_Init && b_Begin)
        {
            switch ((Level91_NewGuideStep)i_Step)
            {
                case Level91_NewGuideStep.弹出任务描述:
                    // The text steps move on as soon as Time.timeScale is not 0, so they hold
                    // while time is stopped.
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
                    // Tilt runs from 15 to 15 + 35 degrees over the first second (25.5 at 0.3 s),
                    // holds its last angle for 1.5 s while f_CurTransitionTime counts, then resets
                    // to 15 and repeats.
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


                    // Any upward stick direction adds to f_LastTime; the total is kept across
                    // releases, so the 0.5 s need not be one continuous hold.
                    if (m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_上 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_右上 ||
                        m_Player.m_CurrentControlDirect == enum_CONTROLLER_Direct.Control_左上)
                    {

                        f_LastTime += Time.deltaTime;
                    }

                    if (f_LastTime > f_PassControlTime)
                    {
                        // Zeroing the sweep timer lets the backward animation start from its own
                        // beginning.
                        f_CurRepeatlyDeltaTime = 0.0f;

                        SetAndShowStep((int)Level91_NewGuideStep.玩家可向前操作);
                    }

                    break;
                case Level91_NewGuideStep.玩家可向前操作:
                    // Straight-line distance from the recorded start point must pass
                    // f_WalkDistance, in any direction.
                    if ((vec3_Position - m_Player.transform.position).magnitude > f_WalkDistance)
                    {
                        SetAndShowStep((int)Level91_NewGuideStep.弹出向后操作引导图);
                    }
                    break;
                case Level91_NewGuideStep.弹出向后操作引导图:
                    // Mirror of the forward sweep: the angle drops from 35 toward 0 over one
                    // second (24.5 at 0.3 s), holds, then returns to 35.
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



                    // Any downward stick direction adds to f_LastTime, which was zeroed when this
                    // step's setup ran.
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
                    // Measured from the position saved when the backward step was shown.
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
                        && GameObject.Find("Panel_Option") == null
                       && !b_Reload)
                    {
                        b_Reload = true;

                        Application.LoadLevel("SinglePlay");
                    }
                    break;
            }
        }
    }
}
