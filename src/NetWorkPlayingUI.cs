/*
 * Drives the in-match multiplayer HUD. Start fills the room labels, attaches a star-level display
 * and chooses score panels by game mode, and GetNetWorkPlayingUI exposes a static instance for
 * other code to push updates. Public Show* methods start timed states (announcements, prop alerts,
 * score count-up) by setting a flag and resetting a timer. Update advances each active timer by
 * Time.deltaTime and hides or stops it at its limit. A pre-match countdown is chained through
 * Invoke calls one second apart, and InitAlertArea must run before Update draws the speed/tilt
 * alert gauge.
 */
using System;
using UnityEngine;

public class NetWorkPlayingUI : MonoBehaviour
{

    private const float f_ShowScoreTime = 2.0f;

    /// <summary>
    /// Seconds that both announcement panels stay visible; also the lower bound of the random delay
    /// before the next mode hint.
    /// </summary>
    private const float f_AnnounceTime = 10.0f;

    private const float f_PropAlertTime = 2.0f;

    public GameObject m_Camera;
    
    public GameObject m_Anchor;

    public GameObject m_BuffGrid;

    public GameObject m_Common;

    public GameObject m_ShowSettingButton;

    public GameObject m_RebornConfirmGO;

    public GameObject m_TimeLeft;

    public GameObject m_TimeLeftBg;

    public GameObject[] m_headGO;


    public GameObject[] m_countDownTime;

    public GameObject m_strickRight;

    public GameObject m_PlayerScores;

    public GameObject m_GetRed;

    public GameObject m_redHumburgName;

    public GameObject[] m_PlayerRanks;

    public GameObject[] m_PlayerScore;

    public GameObject m_MyRank;

    public GameObject m_MyScore;

    public GameObject m_HambugryScore;

    private float f_CurShowScoreTime = 0;

    private bool b_ShowScore = false;

    private bool b_ShowIncreasing = false;

    /// <summary>
    /// f_OriScore and f_TargetScore are the start and end values of the count-up shown in
    /// m_MyScore; both are ints.
    /// </summary>
    private int f_OriScore = 0;

    private int f_TargetScore = 0;

    /// <summary>
    /// Duration in seconds of the score count-up; from 10 to 20 the label shows 15 after 0.5 s.
    /// </summary>
    private float f_TotalIncreasingTime = 1f;

    private float f_CurIncreasingTime = 0f;

    public GameObject go_BeatingEffect;

    private bool b_HeartBeating = false;

    private float f_CurBeatingTime = 0f;

    /// <summary>
    /// Peak scale of the score pulse: it grows from 1x to 1.6x over the first half of
    /// f_TotalBeatingTime (0.075 s) and shrinks back over the second half.
    /// </summary>
    private float f_TargetScale = 1.6f;

    private float f_TotalBeatingTime = 0.15f;

    private Vector3 vec3_OriMyScoreScale;

    private GameObject go_redRing;

    public GameObject m_TeamScore;

    public GameObject m_RedScore;

    public GameObject m_BlueScore;

    public GameObject m_roomMode;
    
    public GameObject m_roomNum;

    public UISprite m_headSprite;

    public GameObject m_AnnouncementPanel;

    public GameObject m_AnnouncementText;

    private float f_CurAnnounceTime = 0;

    private bool b_Announce = false;

    public GameObject m_AnnouncementPanel2;

    public GameObject m_AnnouncementText2;

    public GameObject m_AnnouncementPanel3;

    private float f_CurAnnounceTime2 = 0;

    private bool b_Announce2 = false;

    public GameObject m_PropAlertPanel;

    public GameObject m_PropAlertText;

    private float f_CurPropAlertTime = 0;

    private bool b_PropAlert = false;

    public GameObject m_DangerAlert;

    /// <summary>
    /// Id of the top-scoring player from the latest ShowPlayerScores call, which is the only place
    /// it is assigned.
    /// </summary>
    private int currentFirstPlayerID;

    private LevelManager m_LevelManager;
    
    public GameObject go_BufferText;

    private UILabel label_BufferText;

    private bool b_InitAlertArea;    

    private PlayerController3 m_Player;

    public GameObject go_AlertArea;

    public GameObject go_AlertBall;

    /// <summary>
    /// Assigned in Start, so GetNetWorkPlayingUI returns null until an instance has started, and
    /// the most recently started instance after that.
    /// </summary>
    private static NetWorkPlayingUI networkPlayingUI;

    public AudioClip audion_10S;
    void Start()
    {
        
        // Head icon sprite names are the base name plus headImageId + 1, so headImageId 0 selects
        // suffix 1; ShowGetRedPlayer uses the same rule.
        m_headSprite.spriteName = ImageName.ImageName_HeadIcon + (cls_PlayerData.GetPlayerData().GetMyAnimal().headImageId + 1);
        
        m_roomMode.GetComponent<UILabel>().text = "模式:" + PlayerRoomManager.str_GameMode;
        
        m_roomNum.GetComponent<UILabel>().text = "房间号:" + PlayerRoomManager.str_DeskName;


        StarLevelManager star;
        star = StarLevelManager.IntialStarLevelManger(PlayerRoomManager.gameMode);

        // Parented under the anchor with zero local position and unit scale, so it sits at the
        // anchor's origin at its own size.
        star.transform.parent = m_Anchor.transform;
        star.transform.localPosition = Vector3.zero;
        star.transform.localScale = Vector3.one;

        networkPlayingUI = this;


        // Cached before any pulse so the heartbeat in Update always scales relative to the
        // untouched size.
        vec3_OriMyScoreScale = m_MyScore.transform.localScale;
        m_Anchor.SetActive(true);
        m_Common.SetActive(true);
        m_ShowSettingButton.SetActive(true);

        m_HambugryScore.SetActive(false);
        m_DangerAlert.SetActive(false);
        m_AnnouncementPanel2.SetActive(false);

        // Unity's bool conversion of an object is false while the field is unassigned or
        // destroyed, which triggers the lookup of the scene object named LevelManager.
        if (m_LevelManager == false)
        {
            m_LevelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        }

        // Team modes show the red/blue team score and hide the individual ranking; Multi_抢食物 shows
        // the red-hamburger holder panel instead; other modes leave these panels as set in the
        // scene.
        if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_踢足球 || GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_偷食物 || GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_一起送汉堡)
        {
            m_TeamScore.SetActive(true);
            m_PlayerScores.SetActive(false);
        }
        else if(GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_抢食物)
        {
            m_GetRed.SetActive(true);
            m_headSprite.gameObject.SetActive(true);
            m_PlayerScores.SetActive(false);
        }

        label_BufferText =  go_BufferText.GetComponent<UILabel>();
    }

    /// <summary>
    /// Starts the pre-match countdown: shows the mode's goal text (none for Multi_踢足球), shows
    /// m_countDownTime[3] and locks the local player's input. ShowInvoke2, ShowInvoke1, ShowInvoke0
    /// and ShowInvokeGo then follow one second apart, each hiding the previous element and showing
    /// the next, so m_countDownTime needs at least four entries.
    /// </summary>
    public  void ShowInvoke3()
    {
        switch (GlobalController.GetThis().m_GameMode)
        {
            case enum_GameMode.Multi_积分模式:
                Showm_Announcement3("无限叠加汉堡并保持汉堡不掉落");
                break;
            case enum_GameMode.Multi_抢食物:
                Showm_Announcement3("抢夺场地中央唯一的红色汉堡");
                break;
                case enum_GameMode.Multi_偷食物:
                Showm_Announcement3("偷运对方的汉堡回来给己方熊猫处");
                break;
                case enum_GameMode.Multi_踢足球:
                break;
            case enum_GameMode.Multi_一起送汉堡:
            Showm_Announcement3("拾取地上的汉堡并送回到熊猫处");
                break;
            default:
                break;
        }
        m_countDownTime[3].SetActive(true);
        Invoke("ShowInvoke2", 1);
        m_LevelManager.GetPlayerControllerByID(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId).b_PlayerControl = false;
    }

    void ShowInvoke2()
    {
        m_countDownTime[3].SetActive(false);
        m_countDownTime[2].SetActive(true);
        Invoke("ShowInvoke1", 1);
    }

    void ShowInvoke1()
    {
        m_countDownTime[2].SetActive(false);
        m_countDownTime[1].SetActive(true);
        Invoke("ShowInvoke0", 1);
    }

    void ShowInvoke0()
    {
        m_countDownTime[1].SetActive(false);
        m_countDownTime[0].SetActive(true);
        Invoke("ShowInvokeGo", 1);
    }

    /// <summary>
    /// Ends the countdown about four seconds after ShowInvoke3: it restores input and enables the
    /// sphere collider on the player's TriggerCollider child.
    /// </summary>
    void ShowInvokeGo()
    {
        m_countDownTime[0].SetActive(false);
        m_LevelManager.GetPlayerControllerByID(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId).b_PlayerControl = true;
        m_LevelManager.GetPlayerControllerByID(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId).transform.FindChild("TriggerCollider").GetComponent<SphereCollider>().enabled = true;
    }

    void Update()
    {
        if (b_Announce == true)
        {
            f_CurAnnounceTime+=Time.deltaTime;
            if (f_CurAnnounceTime >= f_AnnounceTime)
            {
                b_Announce = false;
                f_CurAnnounceTime = 0;
                m_AnnouncementPanel.SetActive(false);
            }           
        }

        if (b_Announce2 == true)
        {
            f_CurAnnounceTime2 += Time.deltaTime;
            if (f_CurAnnounceTime2 >= f_AnnounceTime)
            {
                b_Announce2 = false;
                f_CurAnnounceTime2 = 0;
                m_AnnouncementPanel2.SetActive(false);
            }
        }

        if (b_PropAlert == true)
        {
            f_CurPropAlertTime += Time.deltaTime;
            if(f_CurPropAlertTime >= f_PropAlertTime)
            {
                b_PropAlert = false;
                f_CurPropAlertTime = 0;
                m_HambugryScore.GetComponent<UILabel>().text = string.Empty;
                m_PropAlertPanel.SetActive(false);
            }
        }

        if (b_ShowScore == true)
        {
            f_CurShowScoreTime +=Time.deltaTime;
            if(f_CurShowScoreTime >= f_ShowScoreTime)
            {
                f_CurShowScoreTime = 0;
                b_ShowScore = false;                
            }
        }

        // Count-up: each frame writes the interpolated score into m_MyScore, and whenever the
        // shown integer changes it turns on the beat effect and sets the pulse flag. The label
        // must parse as an integer, because Convert.ToInt32 throws a FormatException otherwise.
        if(b_ShowIncreasing == true)
        {
            f_CurIncreasingTime += Time.deltaTime;

            int OriText = Convert.ToInt32(m_MyScore.GetComponent<UILabel>().text);
            m_MyScore.GetComponent<UILabel>().text = Lerp(f_OriScore, f_TargetScore, f_CurIncreasingTime, f_TotalIncreasingTime).ToString();
            if (OriText != Lerp(f_OriScore, f_TargetScore, f_CurIncreasingTime, f_TotalIncreasingTime))
            {
                if (!go_BeatingEffect.activeSelf)
                {
                    go_BeatingEffect.SetActive(true);
                }
                b_HeartBeating = true;
            }

            // The > comparison lets one last frame run with cur past total, where Lerp returns
            // exactly the target.
            if (f_CurIncreasingTime > f_TotalIncreasingTime)
            {
                f_CurIncreasingTime = 0f;
                go_BeatingEffect.SetActive(false);
                b_ShowIncreasing = false;
            }
        }

        // Setting b_HeartBeating again during a pulse does not reset f_CurBeatingTime, so the
        // running pulse just continues to its end.
        if (b_HeartBeating == true)
        {
            f_CurBeatingTime += Time.deltaTime;
            // At 0.05 s the factor is 1 + 0.6 × (0.05 / 0.075) = 1.4; at 0.1 s it is 1.6 − 0.6 ×
            // (0.025 / 0.075) = 1.4 on the way down.
            if(f_CurBeatingTime < f_TotalBeatingTime / 2f)
            {
                m_MyScore.transform.localScale = vec3_OriMyScoreScale * Lerp(1, f_TargetScale, f_CurBeatingTime, f_TotalBeatingTime / 2f);
            }
            else
            {
                m_MyScore.transform.localScale = vec3_OriMyScoreScale * Lerp(f_TargetScale, 1, f_CurBeatingTime - f_TotalBeatingTime / 2f, f_TotalBeatingTime / 2f);
            }

            if (f_CurBeatingTime > f_TotalBeatingTime)
            {
                f_CurBeatingTime = 0f;
                b_HeartBeating = false;
            }
        }

        // Alert gauge: the ball is placed from the player's velocity projected on the level's
        // forward and right axes, divided by f_MaxSpeed and multiplied by 50, so full speed
        // straight forward puts it at (0, 50).
        if(b_InitAlertArea && m_Player)
        {
            z = Vector3.Dot(m_Player.rigidbody.velocity, m_Player.GetLevelDirection().forward) / f_MaxSpeed;
            x = Vector3.Dot(m_Player.rigidbody.velocity, m_Player.GetLevelDirection().right / f_MaxSpeed);
            go_AlertBall.transform.localPosition = new Vector3(x * 50, z * 50, 0);
            int i = 0;
            // Picks the first tilt level whose threshold the current food count reaches; if none
            // match, level 0 is used.
            for(int j = 0; j < m_Player.f_FoodsTiltLevelDepart.Length; j++)
            {                
                if(m_Player.m_FoodsList.Count >= m_Player.f_FoodsTiltLevelDepart[j])
                {
                    i = j;
                    break;
                }
            }
            // The area is f_MaxScale times the chosen level's speed relative to the top speed; a
            // level speed half of f_MaxSpeed gives 53.5.
            f_CurScale = f_MaxScale * ( m_Player.f_FoodsTiltLevelSpeed[i] / f_MaxSpeed);
            go_AlertArea.transform.localScale = Vector3.one * f_CurScale;
        }
    }

    /// <summary>
    /// Top speed taken from InitAlertArea; x and z hold the last normalised velocity components.
    /// </summary>
    private float f_MaxSpeed ;
    float x;
    float z;
    /// <summary>
    /// Linear interpolation by the ratio cur / total, returning to once cur passes total.
    /// </summary>
    private float Lerp(float from, float to, float cur, float total)
    {
        if (cur > total)
        {
            return to;
        }
        return from + (to - from) * (cur / total);
    }

    /// <summary>
    /// Integer version: the scaled difference is rounded by Convert.ToInt32, which rounds .5 to
    /// even, so from 10 to 13 at ratio 0.5 gives 10 + Convert.ToInt32(1.5) = 12.
    /// </summary>
    private int Lerp(int from, int to, float cur, float total)
    {
        if (cur > total)
        {
            return to;
        }
        return from + Convert.ToInt32((to - from) * (cur / total));
    }

    public static NetWorkPlayingUI GetNetWorkPlayingUI()
    {
        return networkPlayingUI;
    }

    /// <summary>
    /// Empty text is ignored; otherwise the top panel is shown and its 10-second timer restarts, so
    /// a new message extends the display.
    /// </summary>
    public void Showm_Announcement(string content)
    {
        if (content != string.Empty)
        {
            m_AnnouncementPanel.SetActive(true);
            m_AnnouncementText.GetComponent<UILabel>().text = content;
            f_CurAnnounceTime = 0;
            b_Announce = true;
        }
    }

    /// <summary>
    /// The text is shown unless empty. The call to RandomShow_Announ2 is rescheduled in every case,
    /// to between f_AnnounceTime and 15 seconds later, replacing any pending call.
    /// </summary>
    public void Showm_Announcement2(string content)
    {
        if (content != string.Empty)
        {
            m_AnnouncementPanel2.SetActive(true);
            m_AnnouncementText2.GetComponent<UILabel>().text = content;
            f_CurAnnounceTime2 = 0;
            b_Announce2 = true;
        }

        CancelInvoke("RandomShow_Announ2");

        Invoke("RandomShow_Announ2", UnityEngine.Random.Range(f_AnnounceTime, 15));
    }

    /// <summary>
    /// Chooses a mode hint with random 0 or 1 and passes it back to Showm_Announcement2, which
    /// schedules the next call, forming a repeating cycle. Modes without a case show nothing, and
    /// the cycle stops there.
    /// </summary>
    void RandomShow_Announ2()
    {
        int random = UnityEngine.Random.Range(0, 2);

        switch (GlobalController.GetThis().m_GameMode)
        {
            case enum_GameMode.Multi_积分模式:
                Showm_Announcement2(random % 2 == 0 ? "糟糕汉堡掉了，快去寻找新刷新的汉堡" : "喂！看着点，照你这掉法会输的！");
                break;
            case enum_GameMode.Multi_偷食物:
                Showm_Announcement2(random % 2 == 0 ? "留一个人去干扰对手，撞倒他们" : "走！去对面把汉堡运回来");
                break;
            case enum_GameMode.Multi_抢食物:
                Showm_Announcement2("只有抢到红色汉堡才能拿到唯一的胜利");
                break;
            case enum_GameMode.Multi_踢足球:
                Showm_Announcement2(random % 3 == 0 ? "胜利只有一个，不是赢就是输" : "撞击对手，让对手一事无成");
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// No timer is set for this panel here; the text is handed to UI_Show_Announcement3.SetString.
    /// </summary>
    public void Showm_Announcement3(string content)
    {
        if (content != string.Empty)
        {
            m_AnnouncementPanel3.SetActive(true);
            m_AnnouncementPanel3.GetComponent<UI_Show_Announcement3>().SetString(content);            
        }
    }

    /// <summary>
    /// Shows the prop alert for f_PropAlertTime (2 s); when it expires, Update also clears the
    /// +score text in m_HambugryScore.
    /// </summary>
    public void Show_PropAlert(string content)
    {
        if (content != string.Empty)
        {
            m_PropAlertPanel.SetActive(true);
            m_PropAlertText.GetComponent<UILabel>().text = content;
            f_CurPropAlertTime = 0;
            b_PropAlert = true;
        }
    }

    public void Show_Alert(string content)
    {
    }

    //显示抢食物时谁获得了红汉堡
    public void ShowGetRedPlayer(int id)
    {
        // The ring prefab is created on the first call and reused, then reparented to whichever
        // player holds the red hamburger.
        if (go_redRing == null)
        {
            go_redRing = Instantiate(Resources.Load("Prefabs/Base/Pr_Gain")) as GameObject;
        }
        //传入id是0表示没有人获得
        if (m_LevelManager.hash_PlayerNames.Contains(id))
        {
            // An id found in hash_PlayerNames marks the holder. Their name is shown, and if they
            // have a controller, their head icon is shown and the ring is placed at their origin.
            m_GetRed.SetActive(true);
            m_headSprite.gameObject.SetActive(true);
            m_redHumburgName.GetComponent<UILabel>().text = m_LevelManager.hash_PlayerNames[id].ToString();
            if (m_LevelManager.GetPlayerControl().Contains(id))
            {
                m_headSprite.spriteName = ImageName.ImageName_HeadIcon + ((m_LevelManager.GetPlayerControl()[id] as PlayerController3).GetPlayerInfo().h + 1);
                go_redRing.SetActive(true);
                go_redRing.transform.parent = (m_LevelManager.GetPlayerControl()[id] as PlayerController3).transform;
                go_redRing.transform.localPosition = Vector3.zero;
            }

            // The local player's foot ring is hidden while they hold the hamburger; the else
            // branch turns it back on.
            if (id == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
            {
                (m_LevelManager.GetPlayerControl()[id] as PlayerController3).m_footRing.SetActive(false);
            }
        }
        else
        {
            // Any id not in the name table, such as 0, clears the panel and detaches the ring from
            // its player.
            m_GetRed.SetActive(false);
            m_headSprite.gameObject.SetActive(false);
            m_redHumburgName.GetComponent<UILabel>().text = string.Empty;
            go_redRing.SetActive(false);
            go_redRing.transform.parent = null;
            if ((m_LevelManager.GetPlayerControl() != null) && (m_LevelManager.GetPlayerControl().Contains(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)))
            {
                (m_LevelManager.GetPlayerControl()[cls_PlayerData.GetPlayerData().GetMyAnimal().animalId] as PlayerController3).m_footRing.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Shows +i at once and starts the count-up one second later through DelayShowScoreChange. The
    /// start value is read from the label now, so with label 10 and i 5 the display counts from 10
    /// to 15.
    /// </summary>
    public void ShowGetScore(int i)
    {
        AddScoreEffectController.ShowAddScoreEffect(this.transform);
        b_ShowScore = true;
        m_HambugryScore.SetActive(true);
        m_HambugryScore.GetComponent<UILabel>().text = "+" + i.ToString();
        Invoke("DelayShowScoreChange", 1f);
        f_OriScore = Convert.ToInt32(m_MyScore.GetComponent<UILabel>().text);
        f_TargetScore = f_OriScore + i;
    }

    private void DelayShowScoreChange()
    {
        b_ShowIncreasing = true;        
    }

    /// <summary>
    /// 显示游戏中的选项面板
    /// </summary>
    public void ShowGameSettingList()
    {
        // Camera touch rotation is switched off first; the option panel is created only while the
        // match status is GamePlaying.
        Camera.main.GetComponent<CameraController>().b_TouchRotateCam = false;
        enum_GameStatus status = GameObject.Find("LevelManager").GetComponent<LevelManager>().m_GameStatus;
        if (status == enum_GameStatus.GamePlaying)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/Panel_Option")) as GameObject;
            go.name = "Panel_Option";
        }
    }

    public void ExitGame()
    {
        // Only sends the leave-room request; no scene is loaded here.
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestLeaveRoom();
    }

    public void BackToLevelSelect()
    {
        Application.LoadLevel("GameSelect");
    }


    public void ExitToGameSelect()
    {
        Application.LoadLevel("GameSelect");
    }

    public void ExitToHall()
    {
        Application.LoadLevel("Hall");
    }

    public void SetTimeLeft(int i_LeftTime)
    {
        // Acts only while the timer label is active. At 15 the text turns red; at 10 the warning
        // clip plays and the scale tween starts, and the tween's enabled flag keeps that from
        // repeating.
        if (m_TimeLeft.activeSelf == true)
        {
            
            if (i_LeftTime == 15)
            {
                m_TimeLeft.GetComponent<UILabel>().color = Color.red;                
            }
            

            if (m_TimeLeft.GetComponent<TweenScale>().enabled == false)
            {
                if (i_LeftTime == 10)
                {
                    audio.PlayOneShot(audion_10S);
                    m_TimeLeft.GetComponent<TweenScale>().enabled = true;
                }
            }


            // Negative times print 00 on Level_3 only; elsewhere a negative value leaves the
            // previous text in place.
            if (i_LeftTime < 0 && m_LevelManager.s_LoadLevelName == "Level_3")
            {
                m_TimeLeft.GetComponent<UILabel>().text = "00";
                return;
            }

            if (i_LeftTime >= 0)
            {

                m_TimeLeft.GetComponent<UILabel>().text = string.Empty + i_LeftTime;
            }
        }
    }

    public void ShowRebormConfirmUI(float f_time)
    {
        // The reborn time is passed to UI_Reborn before the panel is activated.
        m_RebornConfirmGO.GetComponent<UI_Reborn>().SetRebornTime(f_time);
        m_RebornConfirmGO.SetActive(true);
    }
    

    
    /// <summary>
    /// 显示团队的比分信息
    /// </summary>
    public void ShowTeamScoreInfo(ScoreEvent soreEvent)
    {
        m_RedScore.GetComponent<UILabel>().text = soreEvent.rs.ToString();
        m_BlueScore.GetComponent<UILabel>().text = soreEvent.bs.ToString();

    }
    /// <summary>
    /// 显示个人的得分情况
    /// </summary>
    public void ShowPlayerScores(GameInstantScoreList scoreList)
    {
        if (m_LevelManager == false)
        {
            m_LevelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        }

        //首先把自己的放到索引0位置
        for (int i = 0; i < scoreList.list.Count; i++)
        {
            // Swaps the local player's entry into slot 0 of the caller's list, changing that list
            // in place.
            if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == scoreList.list[i].id)
            {
                GameInstantScore gis = scoreList.list[i];
                scoreList.list[i] = scoreList.list[0];
                scoreList.list[0] = gis;
            }
        }

        // array holds list indices, and those are sorted by descending score instead of the
        // entries themselves. For scores [5 self, 9, 7] it ends as [1, 2, 0], so the local player
        // ranks 3rd.
        int[] array = new int[scoreList.list.Count];

        for (int i = 0; i < scoreList.list.Count; i++)
        {
            array[i] = i;
        }

        for (int i = 0; i < scoreList.list.Count; i++)
        {
            for (int j = i; j < scoreList.list.Count; j++)
            {
                if (scoreList.list[array[i]].score < scoreList.list[array[j]].score)
                {
                    int m = array[i];
                    array[i] = array[j];
                    array[j] = m;
                }
            }
        }

        for (int i = 0; i < scoreList.list.Count; i++)
        {
            // Rank rows are filled in order; a row whose id is missing from hash_PlayerNames keeps
            // its old text.
            if (m_LevelManager.hash_PlayerNames.ContainsKey(scoreList.list[array[i]].id))
            {
                m_PlayerRanks[i].GetComponent<UILabel>().text = m_LevelManager.hash_PlayerNames[scoreList.list[array[i]].id].ToString();
                m_PlayerScore[i].GetComponent<UILabel>().text = scoreList.list[array[i]].score.ToString();
            }

            if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == scoreList.list[array[i]].id)
            {
                m_MyRank.GetComponent<UILabel>().text = (i + 1).ToString();

                // Restarts the count-up at once toward the server score, without ShowGetScore's
                // one-second delay.
                b_ShowIncreasing = true;
                f_CurIncreasingTime = 0f;
                f_OriScore = Convert.ToInt32(m_MyScore.GetComponent<UILabel>().text);
                f_TargetScore = scoreList.list[array[i]].score;

                // In Multi_积分模式 with two or more players, first and last place each get a hint.
                if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_积分模式)
                {
                    if (array.Length > 1)
                    {
                        if (i == 0)
                        {
                            Showm_Announcement2("恭喜排名目前第一，小心不要被别人撞倒哦！");
                        }
                        else if (i == (array.Length - 1))
                        {
                            Showm_Announcement2("你已经最后了啊，试试把周围人都撞倒！");
                        }
                    }
                }
            }
        }

        // Expects a non-empty list, since the top entry is read here.
        currentFirstPlayerID = scoreList.list[array[0]].id;

        // Rows from the player count up to 8 are blanked, so m_PlayerRanks and m_PlayerScore need
        // eight entries.
        for (int i = scoreList.list.Count; i < 8; i++)
        {
            m_PlayerRanks[i].GetComponent<UILabel>().text = string.Empty;
            m_PlayerScore[i].GetComponent<UILabel>().text = string.Empty;
        }
    }

    /// <summary>
    /// 显示足球比赛情况
    /// </summary>
    public void ShowFootballTeamScoreInfo(BallScoreEvent soreEvent)
    {
        m_RedScore.GetComponent<UILabel>().text = soreEvent.rs.ToString();
        m_BlueScore.GetComponent<UILabel>().text = soreEvent.bs.ToString();

        // did 1 announces a red goal; any other value is announced as blue.
        if (soreEvent.did == 1)
        {
            Showm_Announcement3("球进了!红队加" + soreEvent.s.ToString() + "分!");
        }
        else
        {
            Showm_Announcement3("球进了!蓝队加" + soreEvent.s.ToString() + "分!");
        }
    }

    public void ShowDangerAlert(bool b)
    {
        // true shows the alert at once and cancels a pending hide; false hides it after 0.5 s, and
        // repeated false calls push that delay back.
        if (b)
        {
            CancelInvoke("SetActiveDelay");
            m_DangerAlert.SetActive(b);
        }
        else
        {
            CancelInvoke("SetActiveDelay");
            Invoke("SetActiveDelay", 0.5f);
        }
    }

    private void SetActiveDelay()
    {
        m_DangerAlert.SetActive(false);
    }

    public void SetBufferLableText(string text)
    {
        // label_BufferText is cached in Start, so this works only after Start has run.
        label_BufferText.text = text;
    }

    /// <summary>
    /// f_MaxScale is the area scale at the top speed level; f_CurScale holds the last computed
    /// scale.
    /// </summary>
    private float f_CurScale = 0.5f;
    private float f_MaxScale = 107f;

    public void InitAlertArea(GameObject go)
    {
        // Arms the alert gauge. The top speed is the last entry of f_FoodsTiltLevelSpeed, which
        // Update uses to normalise velocity and scale the area.
        m_Player = go.GetComponent<PlayerController3>();
        f_MaxSpeed = m_Player.f_FoodsTiltLevelSpeed[m_Player.f_FoodsTiltLevelSpeed.Length - 1];
        b_InitAlertArea = true;
    }
}
