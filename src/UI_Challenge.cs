/*
 * Shows a popup that describes a level's star challenges. The static ShowChallenge creates the
 * prefab and maps the level name and mode to a game and a player count; names it doesn't know go
 * straight to the SinglePlay scene. The instance ShowChallenge picks which callback the start
 * button sends, writes one line per challenge from StarLevelManager, and fills dic_name.
 * OnCheckBoxActivate then uses dic_name to show the detail text for whichever checkbox is ticked.
 * The start button either loads single play or asks to join a room with the stored level name and
 * player count.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Challenge : MonoBehaviour
{
    public UILabel label_challengeInfo;
    public UICheckbox[] checkboxGO;
    public GameObject go_CheckSprite;
    public UILabel[] labelChallenge;
    public UILabel lable_gamename;
    public UILabel label_StarLevelContent;
    public UIButtonMessage buttonMessage;
    public UILabel label_coin;
    public UILabel label_Level;

    Dictionary<string, Cls_ChallengeState> dic_challenge;
    bool isSingleGame;
    int playerCount;
    
    
    /// <summary>
    /// Maps a row index to a challenge key. The same index is used for labelChallenge and
    /// checkboxGO, so rows and checkboxes line up by order.
    /// </summary>
    Dictionary<int, string> dic_name = new Dictionary<int, string>();
    public string str_levelname;
    enum_GameName gamename;
    static Dictionary<string, int> dx;
    static Dictionary<string, int> dz;


    /// <summary>
    /// For a name with no match, the popup is still created but not filled, and SinglePlay is
    /// loaded.
    /// </summary>
    static public void ShowChallenge(string levelName, bool isSingleGame = true)
    {
        Object uiChallengePrefab = Resources.Load("Prefabs/UI/UI_Challenge");
        GameObject go_Challenge = GameObject.Instantiate(uiChallengePrefab) as GameObject;
        uiChallengePrefab = null;
        UI_Challenge script_Challenge = go_Challenge.GetComponent<UI_Challenge>();
        script_Challenge.str_levelname = levelName;
        if (isSingleGame)
        {
            switch (levelName)
            {
                case "Level_3":
                    script_Challenge.ShowChallenge(enum_GameName.神秘宝箱, true, 0);
                    break;
                case "Level_4":
                    script_Challenge.ShowChallenge(enum_GameName.吃金币, true, 0);
                    break;
                case "Level_5":
                    script_Challenge.ShowChallenge(enum_GameName.花式叠汉堡, true, 0);
                    break;
                case "Level_6":
                    script_Challenge.ShowChallenge(enum_GameName.推油漆桶, true, 0);
                    break;
                case "Level_7":
                    script_Challenge.ShowChallenge(enum_GameName.叠汉堡, true, 0);
                    break;
                case "Level_8":
                    script_Challenge.ShowChallenge(enum_GameName.搬运汉堡, true, 0);
                    break;
                case "Level_9":
                    script_Challenge.ShowChallenge(enum_GameName.护送汉堡, true, 0);
                    break;
                case "Level_10":
                    script_Challenge.ShowChallenge(enum_GameName.采汉堡, true, 0);
                    break;
                default:
                    Application.LoadLevel("SinglePlay");
                    break;
            }
        }
        else
        {
            switch (levelName)
            {
                case "Level_1":
                    // The number passed here becomes playerCount, which CallBackLoadMultiLevel
                    // sends with the join-room request.
                    script_Challenge.ShowChallenge(enum_GameName.叠叠乐, false, 8);
                    break;
                case "Level_2":
                    script_Challenge.ShowChallenge(enum_GameName.红色之争,false,4);
                    break;
                case "Level_3":
                    script_Challenge.ShowChallenge(enum_GameName.足球迷, false, 4);
                    break;
                case "Level_4":
                    script_Challenge.ShowChallenge(enum_GameName.智取敌营, false, 4);
                    break;
                case "Level_5":
                    script_Challenge.ShowChallenge(enum_GameName.一起送汉堡, false, 6);
                    break;
                default:
                    Application.LoadLevel("SinglePlay");
                    break;
            }
        }
    }

    
    void ShowChallenge(enum_GameName gamename, bool isSingleGame = true, int playerCount = 0)
    {
        this.isSingleGame = isSingleGame;
        this.playerCount = playerCount;
        if (isSingleGame)
        {
            // Chooses which method UIButtonMessage calls on this object when the start button is
            // pressed.
            buttonMessage.functionName = "CallBackLoadSingleLevel";
        }
        else
        {
            buttonMessage.functionName = "CallBackLoadMultiLevel";
        }
        this.gamename = gamename;
        lable_gamename.text = gamename.ToString();
        dic_challenge = StarLevelManager.GetChallenge(gamename);
        int i = 0;
        // Each entry becomes one label. The event-name prefix is removed, a time-window phrase is
        // added in front (whole game, 60 seconds or 30 seconds for targetType 0, 1 or 2), and the
        // target count is added at the end. labelChallenge needs at least as many entries as the
        // dictionary, and dic_name.Add means this should run only once per instance.
        foreach (KeyValuePair<string, Cls_ChallengeState> vp in dic_challenge)
        {
            string descript = vp.Value.str_Event.Replace("星级事件_", string.Empty);
            switch (vp.Value.targetType)
            {
                case 0:
                    descript = "一局游戏内" + descript;
                    break;
                case 1:
                    descript = "60秒内" + descript;
                    break;
                case 2:
                    descript = "30秒内" + descript;
                    break;
                default:
                    break;
            }
            descript = descript + "达到" + vp.Value.targetCount + "次";
            labelChallenge[i].text = descript;
            dic_name.Add(i, vp.Key);
            i++;
        }

        enum_StarLevelEvents[] enums = StarLevelManager.GetStarLevelByGameName(gamename);
        string chineseComment = string.Empty;
        for (int i2 = 0; i2 < enums.Length; i2++)
        {
            // Joins the names of all star events for this game with commas, then adds a closing
            // phrase.
            chineseComment = chineseComment + enums[i2].ToString().Replace("星级事件_", string.Empty) + ",";
        }
        chineseComment = chineseComment + "以获得更高的技巧积分";
        label_StarLevelContent.text = chineseComment;
        // Shows the detail text for whichever checkbox starts ticked.
        OnCheckBoxActivate(true);
    }
    
    /// <summary>
    /// For the ticked checkbox i, this moves the highlight sprite onto it. It then builds the
    /// detail text from the star-level template, replacing %A with the time window and %X with the
    /// target count. A ticked index must have a matching entry in dic_name.
    /// </summary>
    void OnCheckBoxActivate(bool active)
    {
        if (dic_name == null || dic_name.Count == 0)
        {
            Debug.Log(dic_name.Count);
            return;
        }
        StarLevelManager starLevelManager = StarLevelManager.GetStarLevelManager();
        if (active)
        {
            for (int i = 0; i < checkboxGO.Length; i++)
            {
                Debug.Log("OnCheckBoxActivate" + checkboxGO[i].GetComponent<UICheckbox>().isChecked);
                if (checkboxGO[i].GetComponent<UICheckbox>().isChecked)
                {
                    go_CheckSprite.transform.localPosition = checkboxGO[i].transform.localPosition;
                    Cls_StarLevelInfo starLevel = starLevelManager.dic_starLevelInfo[dic_name[i]];
                    Cls_ChallengeState curState = dic_challenge[dic_name[i]];
                    string realChallengeInfo = starLevel.str_ChallengeInfo;
                    switch (curState.targetType)
                    {
                        case 0:
                            realChallengeInfo = realChallengeInfo.Replace("%A", "一局游戏内");
                            break;
                        case 1:
                            realChallengeInfo = realChallengeInfo.Replace("%A", "60秒内");
                            break;
                        case 2:
                            realChallengeInfo = realChallengeInfo.Replace("%A", "30秒内");
                            break;
                    }
                    realChallengeInfo = realChallengeInfo.Replace("%X", curState.targetCount.ToString());
                    label_challengeInfo.text = realChallengeInfo;
                }
            }
        }
    }

    void CallBackLoadSingleLevel()
    {
        UICamera.ReturnBackUICamera();
        Application.LoadLevel("SinglePlay");
    }
    void CallBackLoadMultiLevel()
    {
        // Uses the level name and player count stored when the popup was filled.
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestJoinRoomByLevelName(str_levelname, playerCount);
    }

    void CallBackClose()
    {
        UICamera.ReturnBackUICamera();
        Destroy(gameObject);
    }

    void OnDetroy()
    {
        UICamera.ReturnBackUICamera();
    }
    // Use this for initialization
    void Start()
    {
        UICamera.SetEnableCameraByTag("UI_Challenge");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
