/*
 * Runs a camera-turning tutorial as integer steps 0 to 5 plus a final step 100. SetAndShowStep
 * stores the step and runs its setup, and StepShowing, called repeatedly once Init and b_Begin
 * allow it, advances when the step's condition holds. The player first rotates the camera by touch
 * until its yaw passes 270 degrees. Then, with forward and back movement allowed, the player
 * collects props until the game logic counts five, after which step 100 runs the win sequence.
 * Touch rotation on the main camera's CameraSinglePlay is switched in Init and in steps 2, 3 and
 * 4.
 */
using UnityEngine;

public class Guide_Level93 : NewGuideManager
{
   

    float f_CurTransitionTime = 0.0f;
    float f_CurRepeatlyDeltaTime = 0.0f;
    float f_CurFactor = 0.0f;

    Vector3 vec3_Position;
    float f_RotateCameraAngle = 0.0f;
    float f_CameraLastFrameAngle = 0.0f;

    float f_MaxTransitionTime = 1.5f;
    float f_MaxRepeatlyDeltaTime = 1f;
    float f_MaxFactor = 35;

    float f_PassControlTime = 0.5f;
    float f_PassControlAngle = 15.0f;
    float f_WalkDistance = 10;

    SinglePlayerController m_Player;
    UI_NewGuide m_UI;

    GameObject m_Effect;

    GameObject go_Coin1;
    Vector3 vec3_Coin1;
    GameObject go_Coin2;
    Vector3 vec3_Coin2;

    bool b_Reload;

    public override void Init(SinglePlayerController player, UI_NewGuide ui)
    {
        m_Player = player;
        m_UI = ui;

        b_Init = true;

        m_Player.b_FoodDrop = false;

        vec3_Position = m_Player.transform.position;

        // Touch rotation starts off and is switched on only when step 2 begins.
        Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = false;

        TalkingManager.GetTalkingManager().gameObject.SetActive(false);

        SingleModeManager.GetThis().m_UI.panel_PlayerScore.SetActive(false);

        vec3_Coin1 = m_Player.transform.position + GameObject.Find("LevelDirection").transform.forward * f_WalkDistance * 1.0f/3.0f + new Vector3(0, 0.1f, 0);
        vec3_Coin2 = m_Player.transform.position + GameObject.Find("LevelDirection").transform.forward * f_WalkDistance * 2.0f / 3.0f + new Vector3(0, 0.1f, 0);

        // All four movement flags start cleared; step 3 is the first to set any of them.
        m_Player.b_GoForward = false;
        m_Player.b_GoLeft = false;
        m_Player.b_GoRight = false;
        m_Player.b_GoBack = false;

        SingleModeManager.GetThis().m_UI.b_ShowPropsInfo = false;
    }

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
        // Steps are plain integers; 100 is the win step, and no value from 6 to 99 is used.
        switch (i_Step)
        {
            case 0:
                SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(false);
                m_UI.ShowGuideText3("新手指引", "欢迎来到转向教程。");
                break;


            case 1:
                m_UI.ShowGuideText("教学目标：", "欢迎来到转向教程，你将学习旋转镜头来改变行进方向。");
                break;
            case 2:
                // Turns touch rotation on, shows the swipe hint, and loops the hand animation by
                // setting its clip's wrap mode before playing it.
                Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = true;
                m_UI.ShowGuideText2(string.Empty, "右侧有5个金币，按住屏幕右侧并向右滑动，旋转镜头90度。");
                m_UI.go_Hand05.SetActive(true);
                m_UI.go_Hand05.animation.clip.wrapMode = WrapMode.Loop;
                m_UI.go_Hand05.animation.Play();

                m_UI.go_PointToRotation.SetActive(true);
                break;
            case 3:
                m_UI.ShowGuideText(string.Empty, "你学会如何转向了，现在使用前进后退和旋转视角来拾取5个金币吧！");

                // Rotation is off for this message step and back on in step 4; forward and back
                // are allowed, left and right stay off.
                Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = false;

                m_UI.go_Hand05.SetActive(false);

                m_UI.go_PointToRotation.SetActive(false);

                m_UI.CloseGuideText2();


                m_Player.b_GoForward = true;
                m_Player.b_GoLeft = false;
                m_Player.b_GoRight = false;
                m_Player.b_GoBack = true;
                break;
            case 4:
                Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = true;
                break;
            case 5:
                m_UI.ShowGuideText3(string.Empty, "恭喜你！你已完成转向教程了！");
                break;
            // Win sequence: player prep, food removal, GameWin, then four win-panel objects
            // hidden, in that order.
            case 100:

                m_UI.SetTextNewGuide(string.Empty);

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
        if (b_Init && b_Begin)
        {
            switch (i_Step)
            {
                case 0:
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep(1);
                    }
                    break;
                case 1:
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep(2);
                    }
                    break;
                case 2:
                    // Unity reports eulerAngles.y in the range 0 to 360, so this passes once the
                    // camera's yaw is above 270 and below 360.
                    if (Camera.main.transform.eulerAngles.y > 270f)
                    {
                        SetAndShowStep(3);
                    }
                    break;
                case 3:
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep(4);
                    }
                    break;
                case 4:
                    // Waits for i_GetPropNum on the game logic to reach 5.
                    if (SingleModeManager.GetThis().GetGameLoginc().i_GetPropNum >= 5)
                    {
                        SetAndShowStep(5);
                    }
                    break;
                case 5:
                    if (Time.timeScale != 0)
                    {
                        // Jumps straight from step 5 to step 100.
                        SetAndShowStep(100);
                    }
                    break;
            }
        }
    }
}
