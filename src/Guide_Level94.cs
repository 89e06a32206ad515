/*
 * Runs the tutorial for a hamburger-collecting mode. SetAndShowStep sets up steps 0 to 14.
 * StepShowing advances the steps and, once step 7 switches it on, adds points every 5 seconds in
 * proportion to the foods held. Steps 3 and 6 wait for the food list to reach one and then two
 * items, each held for 2 s. Other steps wait fixed times or for Time.timeScale to be nonzero. Step
 * 13 returns to normal play; step 14, the win sequence, is not reached by any tick case.
 */
using UnityEngine;

public class Guide_Level94 : NewGuideManager
{
    SinglePlayerController m_Player;
    UI_NewGuide m_UI;

    GameObject go_Food1;
    GameObject go_Food2;

    /// <summary>
    /// Periodic scoring: while b_BeginAddIntegral is on, f_UpdateIntegralTime counts up to
    /// f_UpdateIntegralTimeStep seconds between awards.
    /// </summary>
    bool b_BeginAddIntegral = false;
    float f_UpdateIntegralTime = 0.0f;
    float f_UpdateIntegralTimeStep = 5.0f;

    public override void Init(SinglePlayerController player, UI_NewGuide ui)
    {
        m_Player = player;
        m_UI = ui;

        b_Init = true;

        // Shows the mode goal as centered text and fills the first rank entry with the local
        // player's name and a score of 0.
        m_UI.SetTextNewGuide("游戏目标:\n\n收集更多的汉堡");
        m_UI.BeginTransparentCenterText();


        SingleModeManager.GetThis().m_UI.go_RankAdditionRankInfo.SetActive(true);
        SingleModeManager.GetThis().m_UI.label_FirstName.text = cls_PlayerData.GetPlayerData().GetMyAnimal().userName;
        SingleModeManager.GetThis().m_UI.label_FirstScore.text = "0";
    }

    public override void SetAndShowStep(int i)
    {
       
        i_Step = i;

        switch (i_Step)
        {
            case 0:
                m_UI.ShowGuideText3("新手指引", "欢迎来到叠叠乐模式教程。");
                break;
            case 1:
                TalkingManager.GetTalkingManager().gameObject.SetActive(false);
                m_UI.ShowGuideText("游戏玩法介绍：", "尽可能收集多的汉堡，汉堡越多随时间的加分便越多！");
                // Passes the full current length of m_FoodsList to DestoyFoods, before any
                // hamburgers are placed.
                m_Player.DestoyFoods(m_Player.m_FoodsList.Count);
                break;
            case 2 :
                m_UI.ShowGuideText(string.Empty, "首先收集两个汉堡。");
                
                break;
            case 3:
                f_LastTime = 0.0f;

                m_UI.SetTextNewGuide(string.Empty);
                m_UI.ResetTransparentCenterText();

                // Places two camera-facing hamburgers at fixed positions; only the first gets a
                // marker arrow now, and the second gets one in step 6.
                go_Food1 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Hamburg_1, -8, 0, -3.1f);
                go_Food1.AddComponent<FaceToCamera2>();
                GameObject arrow1 = AssetLoadManager.GetThis().InstantiateObject("Pu_Arrow_03");
                arrow1.transform.parent = go_Food1.transform;
                // The arrow sits 1.5 units above the food at 0.7 scale, turned 180 degrees about
                // z.
                arrow1.transform.localPosition = new Vector3(0, 1.5f, 0);
				arrow1.transform.localScale=new Vector3(0.7f,0.7f,0.7f);
                arrow1.transform.localEulerAngles = new Vector3(0, 0, 180);

                go_Food2 = AssetLoadManager.GetThis().InstantiateProps(enum_Prop_ID.prop_Hamburg_4, -6.6f, 0, 6.3f);
                go_Food2.AddComponent<FaceToCamera2>();
                break;
            case 4:
                // Re-enables all four movement flags, which step 3's tick cleared every frame
                // while waiting.
                m_Player.b_GoBack = true;
                m_Player.b_GoForward = true;
                m_Player.b_GoLeft = true;
                m_Player.b_GoRight = true;
                f_LastTime = 0.0f;
                 m_UI.ShowGuideText(string.Empty, "恭喜你已成功收集到第一个汉堡，成功获得10分。");
                 m_UI.go_ArrowToIntegral.SetActive(true);
                break;
            case 5:
                f_LastTime = 0.0f;
                m_UI.ShowGuideText(string.Empty, "不同的汉堡会获得不同的分值，请继续收集第2个汉堡吧。");
                break;
            case 6:
                m_UI.go_ArrowToIntegral.SetActive(false);

                f_LastTime = 0.0f;

                m_UI.SetTextNewGuide(string.Empty);
                GameObject arrow2 = AssetLoadManager.GetThis().InstantiateObject("Pu_Arrow_03");
                arrow2.transform.parent = go_Food2.transform;
                arrow2.transform.localPosition = new Vector3(0, 1.5f, 0);
				arrow2.transform.localScale=new Vector3(0.7f,0.7f,0.7f);
                arrow2.transform.localEulerAngles = new Vector3(0, 0, 180);
                break;
            case 7:
                f_LastTime = 0.0f;
                m_UI.SetTextNewGuide(string.Empty);
                m_UI.go_ArrowToIntegral.SetActive(true);
                // Starts periodic scoring in StepShowing; it stays on until SetNotAutoAddIntegral
                // is called.
                b_BeginAddIntegral = true;
                m_UI.ShowGuideText(string.Empty, "恭喜您，获得20分，并已经成功收集两个汉堡，保持汉堡不掉落坚持5秒钟将有额外奖励。");
                break;
            // Step 8 has no setup and no tick logic, and the tick path goes from 7 straight to 9.
            case 8:
                break;
            case 9:
                f_LastTime = 0.0f;
                m_UI.go_ArrowToIntegral.SetActive(true);
                m_UI.ShowGuideText(string.Empty, "保持汉堡不掉落，每隔一段时间分数会持续增加哦，继续保持5秒钟汉堡不掉落。");
                break;
            case 10:
                f_LastTime = 0.0f;
                break;
            case 11:
                f_LastTime = 0.0f;
                m_UI.go_ArrowToIntegral.SetActive(false);
                m_UI.ShowGuideText(string.Empty, "自动加分有点低哦，想要获得更高的分数需要收集更多的汉堡哦。");
                break;
            case 12:
                f_LastTime = 0.0f;
                m_UI.ShowGuideText(string.Empty, "你已经学会基本的收集汉堡操作，下面来体验下游戏的乐趣吧。");
                break;
            case 13:

			TalkingManager.GetTalkingManager().gameObject.SetActive(true);
                // The cast below throws InvalidCastException if the game logic is not a
                // GameLogic_DieDieLe; ReInitPropsSystem is passed 30.
                f_LastTime = 0.0f;

                ((GameLogic_DieDieLe)SingleModeManager.GetThis().GetGameLoginc()).ReInitPropsSystem(30f);

                m_UI.SetTextNewGuide(string.Empty);
                break;
            // No tick case moves to 14; it runs only when SetAndShowStep(14) is called directly.
            case 14:


                f_LastTime = 0.0f;
                m_UI.SetTextNewGuide(string.Empty);
                m_UI.go_ArrowToIntegral.SetActive(false);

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

    public override void StepShowing()
    {
        // Runs before the b_Init/b_Begin check, so scoring continues whatever the step. For
        // example, with 2 foods held, 10 points are added each time the timer passes 5 s; with no
        // food the award is 0 and AddIntegral skips it.
        if (b_BeginAddIntegral)
        {
            f_UpdateIntegralTime += Time.deltaTime;
            if (f_UpdateIntegralTime > f_UpdateIntegralTimeStep)
            {
                f_UpdateIntegralTime = 0.0f;

                AddIntegral(m_Player.m_FoodsList.Count * 5);
            }
        }
        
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
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep(3);
                    }
                    break;
                case 3:

                    // Once at least one food is held, the movement flags are cleared each frame
                    // and f_LastTime grows, and after 2 s the guide moves on. If the count drops
                    // back to 0, the timer stops but keeps its value.
                    if (m_Player.m_FoodsList.Count >= 1)
                    {
                        f_LastTime += Time.deltaTime;
                        m_Player.b_GoBack = false;
                        m_Player.b_GoForward = false;
                        m_Player.b_GoLeft = false;
                        m_Player.b_GoRight = false;

                        if (f_LastTime > 2f)
                        {
                            SetAndShowStep(4);
                        }
                    }
                  
                    break;
                case 4:
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep(5);
                    }
                    break;
                case 5:
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep(6);
                    }
                    break;
                case 6:
                    // Unlike step 3, the movement flags stay as step 4 left them.
                    if (m_Player.m_FoodsList.Count >= 2)
                    {
                        f_LastTime += Time.deltaTime;

                        if (f_LastTime > 2f)
                        {
                            SetAndShowStep(7);
                        }
                    }
                    break;
                case 7:
                    f_LastTime += Time.deltaTime;
                    // After 7 s, resets the scoring timer so the next award is a full 5 s away,
                    // and skips step 8.
                    if (f_LastTime > 7f)
                    {
                        f_UpdateIntegralTime = 0.0f;
                        SetAndShowStep(9);
                    }
                    break;
                case 8:
                    break;
                case 9:
                    // Resets the scoring timer again and moves to 10 on the very next tick.
                    f_UpdateIntegralTime = 0.0f;
                    SetAndShowStep(10);
                    break;
                case 10:
                    // f_LastTime was cleared in step 10's setup, so this is a fresh 7 s wait.
                    f_LastTime += Time.deltaTime;
                    if (f_LastTime > 7f)
                    {
                        SetAndShowStep(11);
                    }
                    break;
                case 11:
                    if (Time.timeScale != 0)
                    {
                        SetAndShowStep(12);
                    }
                    break;
                case 12:
                    f_LastTime += Time.deltaTime;
                    // A 1 s pause before handing over to normal play in step 13.
                    if (f_LastTime > 1.0f)
                    {
                        SetAndShowStep(13);
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// Adds only positive amounts to the score on the GameLogic_DieDieLe component of this same
    /// GameObject, then shows the new total. That component must be on the same GameObject as this
    /// guide.
    /// </summary>
    void AddIntegral(int i)
    {
        if (i > 0)
        {
            GetComponent<GameLogic_DieDieLe>().i_CurIntegral += i;
            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().ShowGetScore(
                GetComponent<GameLogic_DieDieLe>().i_CurIntegral, 10);
        }
    }

    /// <summary>
    /// Stops periodic scoring; f_UpdateIntegralTime keeps its current value.
    /// </summary>
    public void SetNotAutoAddIntegral()
    {
        b_BeginAddIntegral = false;
    }
}
