/*
 * End-of-match results screen for multiplayer modes. Each ShowGameFinishAward overload stores the
 * server's final scores and, 2 seconds later, a DelayShowFinish method builds a podium. It does
 * this by cloning winners' in-scene player objects, stripping their control, physics and name
 * label, and parenting them under slot objects. After 4 more seconds ShowGameFinishPlayerDetail
 * swaps the podium for per-player result rows, chosen by the global game mode, and LoadPlayerRoom
 * can skip that wait. ShowGameFinishLastPart then scales the last panel in, and Update counts the
 * gold and experience labels up from zero.
 */
using System.Collections;
using UnityEngine;


public class UI_MultiGameFinish : MonoBehaviour
{
    public GameObject go_PersonDetail;
    public GameObject go_PersonDetail2;
    public GameObject go_result2;

    public GameObject go_LabelGetRedName;

    public GameObject go_IntegralAward;
    /// <summary>
    /// Set by the score-list overload and read later by DelayShowFinish1 and ShowScoreMode.
    /// </summary>
    MSG_GameFinalScoreArrayList m_Scorelistdata;
    /// <summary>
    /// Set by the level-two overload, or rebuilt by DelayShowFinish1 in food-grab mode.
    /// </summary>
    MSG_GameFinalScoreLevelTwo m_ScoreLevel2;

    /// <summary>
    /// Podium slots, with index 0 as first place. Each slot needs a child named "Label" for the
    /// player name.
    /// </summary>
    public GameObject[] go_PlayerIntegralRankModel;
    public GameObject[] go_LabelPlayerNames;
    public GameObject[] go_LabelPlayerScores;

    public GameObject go_Bg;

    public GameObject go_RedHumburgLabelGold;
    public GameObject go_RedHumburgLabelExp;

    public GameObject go_FootballAward;

    public GameObject go_StealFoodAward;

    /// <summary>
    /// Team result: gfs holds one entry per player, and wt's sign selects the winning side.
    /// </summary>
    TeamModeGameFinalScore m_TeamScoreListData;


    /// <summary>
    /// Filled in order with clones of winning-team players in football and burger modes.
    /// </summary>
    public GameObject[] go_PlayerFootballModel;

    /// <summary>
    /// Filled in order with clones of winning-team players in steal-food mode.
    /// </summary>
    public GameObject[] go_PlayerStealFoodModel;

    public GameObject go_GameOver;


    public GameObject go_LastPart;

    public GameObject go_LabelGold;
    public GameObject go_LabelExp;

    /// <summary>
    /// Both roots need children named "1", "2" and so on, because rows are parented by looking up a
    /// child by that name.
    /// </summary>
    public GameObject multiPlayerRoot1;
    public GameObject multiPlayerRoot2;

   public UISlider myExpSlider1;
   public UISlider myExpSlider2;
   public UILabel myExpLabel1;
   public UILabel myExpLabel2;

   public GameObject winIcon;
   public GameObject loseIcon;

    /// <summary>
    /// Final totals the count-up in Update ends at.
    /// </summary>
    int i_MyGold;
    int i_MyExp;

    /// <summary>
    /// Set by ShowNumberEffect; the count-up runs over f_ShowIncreasingTime seconds.
    /// </summary>
    bool b_BeginShowLast = false;
    float f_ShowIncreasingTime = 1.5f;
    float f_CurShowTime;

    /// <summary>
    /// Scale-in state: the last panel starts at (1 + f_Scale) = 4 times its size and shrinks
    /// linearly to 1 over f_ScalingTime seconds.
    /// </summary>
    bool b_Scaling;
    float f_ScalingTime = 0.4f;
    float f_CurScalingTime;
    float f_Scale = 3f;


    /// <summary>
    /// Values in the player-control Hashtable are cast to PlayerController3, so any other value
    /// type would throw here.
    /// </summary>
    public void HideAllPlayer()
    {
        foreach (DictionaryEntry de in LevelManager.GetThis().GetPlayerControl())
        {
            ((PlayerController3)de.Value).gameObject.SetActive(false);
        }
    }

    void ShowAllPlayer()
    {
        foreach (DictionaryEntry de in LevelManager.GetThis().GetPlayerControl())
        {
            ((PlayerController3)de.Value).gameObject.SetActive(true);
        }
    }

    void Start()
    {
        // Closes the settings list only if the option panel exists in the scene.
        GameObject Option_p = GameObject.Find("Panel_Option");
        if (Option_p != null)
        {
            Option_p.GetComponent<NetWorkOptionController>().CloseGameSettingList();
        }

        GlobalController.GetThis().StopBGMusic();
    }
   

    void Update()
    {
        if (b_BeginShowLast == true)
        {
            f_CurShowTime += Time.deltaTime;
            // Once past the duration, the exact totals are written and the count-up stops, so
            // rounding never leaves a partial value.
            if (f_CurShowTime > f_ShowIncreasingTime)
            {
                go_LabelExp.GetComponent<UILabel>().text = i_MyExp.ToString();
                go_LabelGold.GetComponent<UILabel>().text = i_MyGold.ToString();
                b_BeginShowLast = false;
            }
            else
            {
                // Shows the elapsed fraction of the total, rounded to the nearest integer: with
                // 300 exp at 0.75 of 1.5 seconds the label reads 150.
                go_LabelExp.GetComponent<UILabel>().text = System.Convert.ToInt32((f_CurShowTime / f_ShowIncreasingTime) *
                    i_MyExp).ToString();

                go_LabelGold.GetComponent<UILabel>().text = System.Convert.ToInt32((f_CurShowTime / f_ShowIncreasingTime) *
                    i_MyGold).ToString();
            }

        }

        if (b_Scaling == true)
        {
            f_CurScalingTime += Time.deltaTime;
            if (f_CurScalingTime > f_ScalingTime)
            {
                go_LastPart.transform.localScale = Vector3.one;
                b_Scaling = false;
            }
            else
            {
                // At 0.1 of 0.4 seconds the scale is 1 + 3 × 0.75 = 3.25.
                go_LastPart.transform.localScale = Vector3.one + f_Scale * ((f_ScalingTime - f_CurScalingTime) / f_ScalingTime)
                    * Vector3.one;
            }
        }
       
    }

    public void ExitToHall()
    {
        // The leave request is sent before the Hall scene loads.
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestLeaveRoom();
        Application.LoadLevel("Hall");
    }

    /// <summary>
    /// If the detail view is still pending, the first press cancels the timer and shows it at once;
    /// a press after that loads PlayerRoom.
    /// </summary>
    public void LoadPlayerRoom()
    {
        if (IsInvoking("ShowGameFinishPlayerDetail"))
        {
            CancelInvoke("ShowGameFinishPlayerDetail");
            ShowGameFinishPlayerDetail();
        }
        else
        {
            Application.LoadLevel("PlayerRoom");
        }
    }



    public void ShowGameFinishAward(MSG_GameFinalScoreLevelTwo info)
    {
        m_ScoreLevel2 = info;
        // Invoke finds the method by name, so the string must match DelayShowFinish2 exactly.
        Invoke("DelayShowFinish2", 2.0f);
    }

    void DelayShowFinish2()
    {
        go_GameOver.SetActive(false);
        go_IntegralAward.SetActive(true);
        JoyStickController.SetJoyStickEnable(false);
        LevelManager Lm = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        // GameObject.Find only finds active objects, so the players are activated before their
        // objects are looked up by name to be cloned.
        ShowAllPlayer();

        // A redId of 0 skips the podium clone.
        if (m_ScoreLevel2.redId != 0)
        {
            GameObject redPlayer = Instantiate(GameObject.Find(Lm.hash_PlayerAccounts[m_ScoreLevel2.redId].ToString())) as GameObject;
            // Removing the controller, collider, rigidbody and name label turns the clone into a
            // static display model. Destroy takes effect at the end of the frame.
            Destroy(redPlayer.GetComponent<PlayerController3>());
            Destroy(redPlayer.GetComponent<SphereCollider>());
            Destroy(redPlayer.GetComponent<Rigidbody>());
            Destroy(redPlayer.transform.Find("LabelName").gameObject);
            redPlayer.AddComponent<PlayerResult>();
            redPlayer.GetComponent<PlayerResult>().i_Rank = 1;
            // Parenting first and then resetting the local transform places the clone exactly on
            // its slot.
            redPlayer.transform.parent = go_PlayerIntegralRankModel[0].transform;
            redPlayer.transform.localScale = Vector3.one;
            redPlayer.transform.localRotation = Quaternion.identity;
            redPlayer.transform.localPosition = Vector3.zero;
            go_PlayerIntegralRankModel[0].transform.Find("Label").GetComponent<UILabel>().text = Lm.hash_PlayerNames[m_ScoreLevel2.redId].ToString();
        }

        // Only the originals are hidden; the clones are separate objects and stay visible.
        HideAllPlayer();
        JoyStickController.SetJoyStickEnable(false);
        // Touch camera rotation stays off while the results are shown.
        Camera.main.GetComponent<CameraController>().b_TouchRotateCam = false;
        Invoke("ShowGameFinishPlayerDetail", 4.0f);
    }

    //Show The Game Result
    public void ShowGameFinishAward(MSG_GameFinalScoreArrayList info)
    {
        m_Scorelistdata = info;
        Invoke("DelayShowFinish1", 2.0f);
    }

    //Delay Show Some Time 
    void DelayShowFinish1()
    {
        go_GameOver.SetActive(false);
        go_IntegralAward.SetActive(true);
        JoyStickController.SetJoyStickEnable(false);
        LevelManager Lm = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        ShowAllPlayer();


        // Every entry with score >= 1 is cloned into slot 0, so with several such entries they
        // stack there and redId ends as the last one.
        if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_抢食物)
        {
            m_ScoreLevel2 = new MSG_GameFinalScoreLevelTwo();
            for (int i = 0; i < m_Scorelistdata.list.Count; i++)
            {
                if (m_Scorelistdata.list[i].score >= 1)
                {
                    m_ScoreLevel2.redId = m_Scorelistdata.list[i].id;
                    GameObject redPlayer = Instantiate(GameObject.Find(Lm.hash_PlayerAccounts[m_ScoreLevel2.redId].ToString())) as GameObject;
                    Destroy(redPlayer.GetComponent<PlayerController3>());
                    Destroy(redPlayer.GetComponent<SphereCollider>());
                    Destroy(redPlayer.GetComponent<Rigidbody>());
                    Destroy(redPlayer.transform.Find("LabelName").gameObject);
                    redPlayer.AddComponent<PlayerResult>();
                    redPlayer.GetComponent<PlayerResult>().i_Rank = 1;
                    redPlayer.transform.parent = go_PlayerIntegralRankModel[0].transform;
                    redPlayer.transform.localScale = Vector3.one;
                    redPlayer.transform.localRotation = Quaternion.identity;
                    redPlayer.transform.localPosition = Vector3.zero;
                    go_PlayerIntegralRankModel[0].transform.Find("Label").GetComponent<UILabel>().text = Lm.hash_PlayerNames[m_ScoreLevel2.redId].ToString();
                }
            }
        }
        else
        {
            // The list order is taken as the rank order (i + 1). At most three podium slots are
            // filled, and shorter lists fill only as many as they have entries.
            if (m_Scorelistdata.list.Count >= 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    GameObject tempPlayer = Instantiate(GameObject.Find(Lm.hash_PlayerAccounts[m_Scorelistdata.list[i].id].ToString())) as GameObject;
                    // Only this branch activates the clone explicitly.
                    tempPlayer.SetActive(true);
                    Destroy(tempPlayer.GetComponent<PlayerController3>());
                    Destroy(tempPlayer.GetComponent<SphereCollider>());
                    Destroy(tempPlayer.GetComponent<Rigidbody>());
                    Destroy(tempPlayer.transform.Find("LabelName").gameObject);
                    tempPlayer.AddComponent<PlayerResult>();
                    tempPlayer.GetComponent<PlayerResult>().i_Rank = i + 1;
                    tempPlayer.transform.parent = go_PlayerIntegralRankModel[i].transform;
                    tempPlayer.transform.localScale = Vector3.one;
                    tempPlayer.transform.localRotation = Quaternion.identity;
                    tempPlayer.transform.localPosition = Vector3.zero;
                    go_PlayerIntegralRankModel[i].transform.Find("Label").GetComponent<UILabel>().text = Lm.hash_PlayerNames[m_Scorelistdata.list[i].id].ToString();

                }
            }
            else
            {
                for (int i = 0; i < m_Scorelistdata.list.Count; i++)
                {
                    GameObject tempPlayer = Instantiate(GameObject.Find(Lm.hash_PlayerAccounts[m_Scorelistdata.list[i].id].ToString())) as GameObject;
                    Destroy(tempPlayer.GetComponent<PlayerController3>());
                    Destroy(tempPlayer.GetComponent<SphereCollider>());
                    Destroy(tempPlayer.GetComponent<Rigidbody>());
                    Destroy(tempPlayer.transform.Find("LabelName").gameObject);
                    tempPlayer.AddComponent<PlayerResult>();
                    tempPlayer.GetComponent<PlayerResult>().i_Rank = i + 1;
                    tempPlayer.transform.parent = go_PlayerIntegralRankModel[i].transform;
                    tempPlayer.transform.localScale = Vector3.one;
                    tempPlayer.transform.localRotation = Quaternion.identity;
                    tempPlayer.transform.localPosition = Vector3.zero;
                    go_PlayerIntegralRankModel[i].transform.Find("Label").GetComponent<UILabel>().text = Lm.hash_PlayerNames[m_Scorelistdata.list[i].id].ToString();

                }
            }
        }

       

        HideAllPlayer();
        JoyStickController.SetJoyStickEnable(false);
        Camera.main.GetComponent<CameraController>().b_TouchRotateCam = false;
        Invoke("ShowGameFinishPlayerDetail", 4.0f);
    }

    public void ShowGameFinishAward(TeamModeGameFinalScore info)
    {
        m_TeamScoreListData = info;
        Invoke("DelayShowFinish3", 2.0f);
    }

    void DelayShowFinish3()
    {

        go_GameOver.SetActive(false);

        // Football and burger modes share one podium panel and steal-food mode has its own. Any
        // other mode only logs an error.
        if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_踢足球 
         || GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_一起送汉堡)
        {
            go_FootballAward.SetActive(true);
        }
        else if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_偷食物 )
        {
            go_StealFoodAward.SetActive(true);
        }
        else
        {
            Debug.LogError("No This Mode , Please Info JLM.");
        }

        // The second result object is shown in every mode except score mode.
        if(GlobalController.GetThis().m_GameMode != enum_GameMode.Multi_积分模式)
        {
            go_result2.SetActive(true);
        }

        LevelManager Lm = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        ShowAllPlayer();
        int temp1 = 0;
        for (int i = 0; i < m_TeamScoreListData.gfs.Count; i++)
        {
            // With wt > 0 the blue team's players are chosen, otherwise the red team's. temp1
            // counts chosen players, so three winners fill slots 0, 1 and 2.
            if (Lm.GetPlayerControllerByID(m_TeamScoreListData.gfs[i].id).GetIsBlueTeam() == (m_TeamScoreListData.wt > 0 ? true : false))
            {
                GameObject tempPlayer = Instantiate(GameObject.Find(Lm.hash_PlayerAccounts[m_TeamScoreListData.gfs[i].id].ToString())) as GameObject;
                Destroy(tempPlayer.GetComponent<PlayerController3>());
                Destroy(tempPlayer.GetComponent<SphereCollider>());
                Destroy(tempPlayer.GetComponent<Rigidbody>());
                Destroy(tempPlayer.transform.Find("LabelName").gameObject);
                tempPlayer.AddComponent<PlayerResult>();
                tempPlayer.GetComponent<PlayerResult>().i_Rank = temp1 + 1;
                if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_踢足球
                 || GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_一起送汉堡)
                {
                    tempPlayer.transform.parent = go_PlayerFootballModel[temp1].transform;
                    go_PlayerFootballModel[temp1].transform.Find("Label").GetComponent<UILabel>().text = Lm.hash_PlayerNames[m_TeamScoreListData.gfs[i].id].ToString();
                }
                else
                {
                    tempPlayer.transform.parent = go_PlayerStealFoodModel[temp1].transform;
                    go_PlayerStealFoodModel[temp1].transform.Find("Label").GetComponent<UILabel>().text = Lm.hash_PlayerNames[m_TeamScoreListData.gfs[i].id].ToString();
                }
               
                tempPlayer.transform.localScale = Vector3.one;
                tempPlayer.transform.localRotation = Quaternion.identity;
                tempPlayer.transform.localPosition = Vector3.zero;
                temp1++;
            }
        }

        HideAllPlayer();
        JoyStickController.SetJoyStickEnable(false);
        Camera.main.GetComponent<CameraController>().b_TouchRotateCam = false;
        Invoke("ShowGameFinishPlayerDetail", 4.0f);

    }


    /// <summary>
    /// Hides every podium panel and the last part, then shows the rows that fit the current mode.
    /// Modes not listed get no rows.
    /// </summary>
    public void ShowGameFinishPlayerDetail()
    {
        go_IntegralAward.SetActive(false);
        go_FootballAward.SetActive(false);
        go_StealFoodAward.SetActive(false);
        go_LastPart.SetActive(false);

        switch (GlobalController.GetThis().m_GameMode)
        {
            case enum_GameMode.Multi_积分模式:
            case enum_GameMode.Multi_抢食物:
                ShowScoreMode();
                break;

            case enum_GameMode.Multi_踢足球:
            case enum_GameMode.Multi_偷食物:
            case enum_GameMode.Multi_一起送汉堡:
                ShowTeamResult();
                break;
        }
    }

    void ShowScoreMode()
    {
        go_PersonDetail.SetActive(true);

        Object multyInfo_item_rescource = Resources.Load("Prefabs/UI/UI_ResultMultyItem");
        for (int i = 0; i < m_Scorelistdata.list.Count; i++)
        {
            GameObject multyInfo_item_ob = Instantiate(multyInfo_item_rescource) as GameObject;
            // Rows go under children named by 1-based index: entry 0 goes under "1".
            multyInfo_item_ob.transform.parent = multiPlayerRoot1.transform.FindChild((i+1).ToString());
            multyInfo_item_ob.transform.localPosition = Vector3.zero;
            multyInfo_item_ob.transform.localScale = Vector3.one;
            // In food-grab mode only the first entry is given rank 1; every later entry gets 0.
            if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_抢食物 && i != 0)
            {
                multyInfo_item_ob.GetComponent<UI_GameResultPlayerInfo>().IntialMultyInfo(0, m_Scorelistdata.list[i],
                    myExpSlider1,myExpLabel1);
            }
            else
            {
                multyInfo_item_ob.GetComponent<UI_GameResultPlayerInfo>().IntialMultyInfo(i + 1, m_Scorelistdata.list[i],
                    myExpSlider1, myExpLabel1);
            }
        }
       multyInfo_item_rescource = null;
    }

    void ShowRedHumberMode()
    {
    }

    void ShowTeamResult()
    {
        LevelManager Lm = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        go_PersonDetail2.SetActive(true);

        Object multyInfo_item_rescource = Resources.Load("Prefabs/UI/UI_ResultTeamItem");
        // Red rows fill children "1" onward and blue rows fill "5" onward: the second blue player
        // goes under "6".
        int redTeamCount = 1;
        int blueTeamCount = 5;

        // A wt of 1 swaps the two icons' positions, and -1 gives the win icon the lose sprite. Any
        // other value leaves the icons unchanged.
        if(m_TeamScoreListData.wt == 1)
        {
            Vector3 win = winIcon.transform.localPosition;
            winIcon.transform.localPosition = loseIcon.transform.localPosition ;
            loseIcon.transform.localPosition = win;
        }
        else if(m_TeamScoreListData.wt == -1)
        {
            winIcon.GetComponent<UISprite>().spriteName = loseIcon.GetComponent<UISprite>().spriteName;
        }



        for (int i = 0; i < m_TeamScoreListData.gfs.Count; i++)
        {
            
            GameObject multyInfo_item_ob = Instantiate(multyInfo_item_rescource) as GameObject;
            if(Lm.GetPlayerControllerByID(m_TeamScoreListData.gfs[i].id).GetIsBlueTeam())
            {
                multyInfo_item_ob.transform.parent = multiPlayerRoot2.transform.FindChild(blueTeamCount.ToString());
                blueTeamCount++;
            }
            else
            {
                multyInfo_item_ob.transform.parent = multiPlayerRoot2.transform.FindChild(redTeamCount.ToString());
                redTeamCount++;
            }

            // Team rows are all passed rank 0.
            multyInfo_item_ob.GetComponent<UI_GameResultPlayerInfo>().IntialMultyInfo(0, m_TeamScoreListData.gfs[i],
                myExpSlider2, myExpLabel2);
            multyInfo_item_ob.transform.localPosition = Vector3.zero;
            multyInfo_item_ob.transform.localScale = Vector3.one;

            
        }
     multyInfo_item_rescource = null;
    }


    /// <summary>
    /// The scale-in starts at once through Update, and the number count-up starts 1 second later
    /// through ShowNumberEffect.
    /// </summary>
    public void ShowGameFinishLastPart()
    {
        go_LastPart.SetActive(true);

        b_Scaling = true;

        Invoke("ShowNumberEffect", 1.0f);

    }

    void ShowNumberEffect()
    {
        b_BeginShowLast = true;
    }
}
