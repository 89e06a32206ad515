/*
 * Runs one networked match scene. Awake registers the static instance, loads food scores, starts
 * background music and starts the multi-mode asset load. The Start coroutine reads the
 * scene-layout JSON, choosing the lightmapped file when a lightmap prefab exists for the level.
 * Update waits until both the assets and the JSON are ready, then builds the scene and asks the
 * server for game info. The public methods take MSG_ and event objects and keep three tables in
 * step with them: players keyed by animal id, props keyed by idx and bubbles keyed by wid. The
 * match-end methods freeze every player in the player table and open the finish UI.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class LevelManager : MonoBehaviour 
{
    /// <summary>
    /// Set by InitSceneResources once the scene is built, so Update stops retrying it.
    /// </summary>
    private bool b_InitScene = false;
    /// <summary>
    /// One-shot flag. InitGamePlayerList sets it, and the next Update clears it and runs the camera
    /// setup and ShowInvoke3.
    /// </summary>
    private bool b_InitPlayers = false;
    
    /// <summary>
    /// True only if Start found and instantiated the Lightmap_Mutiplay_ prefab for this level. It
    /// picks which JSON file is read and how renderers get their lightmap settings.
    /// </summary>
    private bool b_LightmapOpen = false;
    
    public string s_LoadLevelName;	//需要加载的关卡的文件名
    
    //维护这样一个Table，编号、所有的参与游戏的角色
    public Hashtable hash_PlayerNames = new Hashtable();
    /// <summary>
    /// Keyed by animalId, like hash_PlayerNames. A key is added only the first time that id is
    /// seen.
    /// </summary>
    public Hashtable hash_PlayerAccounts = new Hashtable();
    /// <summary>
    /// Maps animalId to PlayerController3. Most player-related methods here cast lookups from this
    /// table, and GetPlayerControl hands it out.
    /// </summary>
    private Hashtable hash_playerControl = new Hashtable();
	/// <summary>
	/// Maps a prop's idx to its GameObject, so later messages can find the object by idx.
	/// </summary>
	public Hashtable hash_PropsList = new Hashtable();
    
    /// <summary>
    /// Parent of all objects built from the scene JSON. It is marked static and later merged with
    /// StaticBatchingUtility.Combine.
    /// </summary>
    private GameObject m_SceneObjects;
    /// <summary>
    /// Parent for spawned props and bubbles, kept apart from the batched scene objects.
    /// </summary>
    private GameObject m_PropObjects;
    public GameObject m_Player;
    public GameObject m_GamePlayingUI;

    [HideInInspector]
    public NetWorkPlayingUI m_PlayingUIComponent;
    
    public enum_GameMode m_GameMode;
	public enum_GameStatus m_GameStatus;
    /// <summary>
    /// Static and taken from the role-list message; each player gets it through SetPlayerInfo.
    /// </summary>
    public static enum_NetGameMode m_NetGameMode;

    /// <summary>
    /// Three slots filled through SetFootball. The ids in FootballSync and BallScoreEvent index
    /// straight into this array, so they must be 0 to 2.
    /// </summary>
    private GameObject[] go_Footballs = new GameObject[3];
    /// <summary>
    /// Remaining match time in seconds. It is set from the server's timeLeft or from SetLeftTime
    /// and goes down by frame time.
    /// </summary>
    private float f_LeftTime;
    /// <summary>
    /// Adds up frame time so the countdown UI is refreshed roughly once per second, not every
    /// frame.
    /// </summary>
    private float f_CurDelayTime;

    private GameObject m_playerGO;

    public GameObject m_planeBG;

    /// <summary>
    /// Static, so the table stays filled across scene loads once LoadFoodScore has built it.
    /// </summary>
    private static Hashtable m_foodScoreHT;//整个关卡加载一次
    private static GameConfig m_GameConfig;
    
    /// <summary>
    /// Instance that GetThis returns; Awake assigns it.
    /// </summary>
    private static LevelManager m_LevelManager;
    /// <summary>
    /// Raw text of the scene-layout JSON, filled by Start and parsed by InitSceneResources.
    /// </summary>
    private string s_SencesData = string.Empty;

    /// <summary>
    /// Game clock in milliseconds. It is seeded from the server's t and advanced by GameTimeLogic.
    /// </summary>
    private long l_GameTime;

    private Hashtable ht_Bubble = new Hashtable();

    /// <summary>
    /// Becomes true only after Start has s_SencesData. InitSceneResources does nothing until then.
    /// </summary>
    private bool b_LoadSenceDataFinish = false;

    void Awake()
    {
        // Assigned first, so anything called later in Awake can already reach this instance
        // through GetThis.
        m_LevelManager = this;
        LoadFoodScore();
        // The integer overload of Random.Range excludes its maximum, so it returns 0, 1 or 2, one
        // value per case.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                GlobalController.GetThis().PlayBGMusic(MUSIC_BG.Background_Game_Happy_01);
                break;
            case 1:
                GlobalController.GetThis().PlayBGMusic(MUSIC_BG.Background_Game_Happy_02);
                break;
            case 2:
                GlobalController.GetThis().PlayBGMusic(MUSIC_BG.Background_Game_Happy_03);
                break;
        }
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SetLevelManager(this);
        // Placed at the origin with identity rotation, so children parented here keep the world
        // positions and rotations read from JSON.
        m_SceneObjects = new GameObject();
        m_SceneObjects.name = "SceneObjects";
        m_SceneObjects.transform.position = Vector3.zero;
        m_SceneObjects.transform.rotation = Quaternion.identity;
        m_SceneObjects.isStatic = true;
        
        m_PropObjects = new GameObject();
        m_PropObjects.name = "PropObjects";

        // This name builds both the lightmap prefab path and the JSON path in Start.
        s_LoadLevelName = GlobalController.GetThis().GetLoadLevelName();
        
        // Starts the asset load. Update and InstantiateProp poll b_MutiModeLoadDone before they
        // instantiate anything.
        AssetLoadManager.GetThis().MutiModeLoad();
        m_PlayingUIComponent = (NetWorkPlayingUI)m_GamePlayingUI.GetComponent<NetWorkPlayingUI>();
    }

    IEnumerator Start()
    {
        // UnityEngine.Object converts to bool, so this tests that the prefab exists. For a level
        // name X the path is Prefabs/Lightmap/Lightmap_Mutiplay_X.
        if (Resources.Load("Prefabs/Lightmap/Lightmap_Mutiplay_" + s_LoadLevelName))
        {
            GameObject temp = Instantiate(Resources.Load("Prefabs/Lightmap/Lightmap_Mutiplay_" + s_LoadLevelName)) as GameObject;
            if (temp)
            {
                b_LightmapOpen = true;
            }
        }

        
        // On Android the file is fetched with WWW, and the coroutine yields until the download
        // ends. Other platforms read it synchronously with File.ReadAllText.
        if (Application.platform == RuntimePlatform.Android)
        {
            string path = string.Empty;
            if (b_LightmapOpen)
            {
                // For loaded scene Game and level X this gives /JsonData/Game/X_Lightmap.json; the
                // plain variant at 109 gives /JsonData/Game/X.json.
                path = "/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + "_Lightmap.json";
            }
            else
            {
                path = "/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + ".json";
            }
            WWW www = new WWW(AssetLoadManager.GetAssetDataPath(path));
            yield return www;

            s_SencesData = www.text;
        }
        else
        {
            if (b_LightmapOpen)
            {
                s_SencesData = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + "_Lightmap.json"));
            }
            else
            {
                b_LightmapOpen = false;
                s_SencesData = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + ".json"));
            }
        }
        // Set only after s_SencesData holds the text, which is what lets Update's
        // InitSceneResources calls proceed.
        b_LoadSenceDataFinish = true;
    }

	void Update () 
    {
        // Counts down every frame, whatever the game status is.
        f_LeftTime -= Time.deltaTime;
        f_CurDelayTime += Time.deltaTime;
        // At about 60 frames per second this passes 1 after roughly 61 frames. The cast truncates,
        // so 59.7 seconds shows as 59.
        if (f_CurDelayTime > 1)
        {
            m_PlayingUIComponent.SetTimeLeft((int)f_LeftTime);
            f_CurDelayTime = 0;
        }

        // Polled each frame. InitSceneResources returns without effect until the JSON is loaded,
        // so it is simply tried again on the next frame.
        if (!b_InitScene && AssetLoadManager.GetThis().b_MutiModeLoadDone)
        {
            InitSceneResources();
        }

        
        // Setup runs here, from Update, and not inside InitGamePlayerList; the flag is cleared
        // first so it runs once per player list.
        if (b_InitPlayers)
        {
            b_InitPlayers = false;
            GameGetReadyStart();
            m_PlayingUIComponent.ShowInvoke3();
        }
        
        GameTimeLogic();
	}

    private void LoadFoodScore()
    {
        // The early return stops the static table from being filled twice, since Hashtable.Add
        // throws on a key it already holds.
        if (m_GameConfig != null)
            return;
        FileInfo fileInfo = new FileInfo(Application.persistentDataPath + FileData.FileData_游戏配置文档);
        if (fileInfo.Exists)
        {
            string jsonStringConfig = System.IO.File.ReadAllText(Application.persistentDataPath + FileData.FileData_游戏配置文档);
            m_GameConfig = JsonReader.Deserialize<GameConfig>(jsonStringConfig);

            if (m_foodScoreHT == null)
            {
                m_foodScoreHT = new Hashtable();
            }
            
            foreach (GameHumburgerScore item in m_GameConfig.humScoreList) {
                // Builds the propId to score table. A propId repeated in humScoreList makes Add
                // throw.
                m_foodScoreHT.Add(item.propId, item.score);
            }
        }
        else
        {
            // With no config file, m_GameConfig stays null, so GetCameConfig returns null and
            // GetFoodScore falls back to its default.
            m_foodScoreHT = null;
        }
    }

    /// <summary>
    /// Looks up the score for a prop id, or returns 10 when the table is missing or lacks the id;
    /// for example an unlisted id gives 10.
    /// </summary>
    public static int GetFoodScore(int propID)//默认为最大分数为10分
    {
        if (m_foodScoreHT != null && m_foodScoreHT.Contains(propID)) {
            return (int)m_foodScoreHT[propID];
        }
        return 10;
    }

    public void InitSceneResources()
    {
        if (b_LoadSenceDataFinish)
        {
            // Each array entry describes one object: prefab name, position, rotation, scale and
            // lightmap data.
            cls_SenceObjectInfo[] SecesObjectInfo = JsonReader.Deserialize<cls_SenceObjectInfo[]>(s_SencesData);
            for (int i = 0; i < SecesObjectInfo.Length; i++)
            {
                // Entries without a name are skipped.
                if (SecesObjectInfo[i].name != null)
                {
                    GameObject go = AssetLoadManager.GetThis().InstantiateObject(SecesObjectInfo[i].name, SecesObjectInfo[i].getPostion(),
                        SecesObjectInfo[i].getRotation());
                    go.transform.localScale = SecesObjectInfo[i].getScale();
                    go.name = SecesObjectInfo[i].name;
                    go.transform.parent = m_SceneObjects.transform;
                    // Marked static before the Combine call below, which merges static children
                    // under m_SceneObjects.
                    go.isStatic = true;
                    if (b_LightmapOpen)
                    {
                        if (go.renderer)
                        {
                            //取消光照图之后将使用VertexColor
                            if (SecesObjectInfo[i].i_LightMapIndex >= 0 && SecesObjectInfo[i].i_LightMapIndex != 255)
                            {
                                go.renderer.lightmapIndex = SecesObjectInfo[i].i_LightMapIndex;
                                go.renderer.lightmapTilingOffset = SecesObjectInfo[i].getLightmapOffset();
                            }
                            else
                            {
                                // A lightmapIndex of -1 turns lightmapping off. Changing the
                                // shader on sharedMaterial affects every renderer that uses that
                                // material.
                                go.renderer.lightmapIndex = -1;
                                if (go.renderer.sharedMaterial.shader.name == "Diffuse")
                                {
                                    go.renderer.sharedMaterial.shader = Shader.Find("ICar/VertexColor");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (go.renderer)
                        {
                            go.renderer.lightmapIndex = -1;
                            if (go.renderer.sharedMaterial.shader.name == "Diffuse")
                            {
                                go.renderer.sharedMaterial.shader = Shader.Find("ICar/VertexColor");
                            }
                        }
                    }
                }
            }
            // The status is set to playing before the request goes to the server, whose reply is
            // what leads to the player setup.
            m_GameStatus = enum_GameStatus.GamePlaying;
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestGameInfo();//创建场景完成，告诉服务器开始游戏

            // Combines only objects parented so far; objects added to m_SceneObjects later are not
            // batched.
            StaticBatchingUtility.Combine(m_SceneObjects);

            b_InitScene = true;
            Debug.Log("Init Scene Object Done...");
        }
    }

    public static GameConfig GetCameConfig()
    {
        return m_GameConfig;
    }

    public void InitGamePlayerList(MSG_AnimalGameRoleList arrPlayersInfo)
    {
        m_NetGameMode = (enum_NetGameMode)arrPlayersInfo.mode;
        // Props listed in the role message are spawned first, through the same path as separate
        // prop messages.
        if (arrPlayersInfo.pa.Count > 0)
        {
            MSG_GamePropInstantiateList temp = new MSG_GamePropInstantiateList();
            temp.list = arrPlayersInfo.pa;
            InstantiateProp(temp);
        }

        f_LeftTime = arrPlayersInfo.timeLeft;
        l_GameTime = arrPlayersInfo.t;

        for (int i = 0; i < arrPlayersInfo.list.Count; i++)
        {
            InitGamePlayer(arrPlayersInfo.list[i]);
        }
        
        // Update picks this flag up on its next frame to aim the camera at the local player.
        b_InitPlayers = true;
        Debug.Log("Init All Player Done...");
    }
    
    public void InitGamePlayer(MSG_AnimalGameRole playerInfo)
    {
        // Names and accounts are stored only when the id is new, so a repeated id keeps its first
        // name and account.
        if (!hash_PlayerNames.Contains(playerInfo.animalId))
        {
            hash_PlayerNames.Add(playerInfo.animalId, playerInfo.name);
        }

        if (!hash_PlayerAccounts.Contains(playerInfo.animalId))
        {

            hash_PlayerAccounts.Add(playerInfo.animalId, playerInfo.account);
        }
        
        Vector3 initPosition = new Vector3(playerInfo.x, playerInfo.y, playerInfo.z);
        GameObject newPlayer = null;
        
        // A second role for the same id destroys the old player object and replaces it in the
        // table.
        if (hash_playerControl.Contains(playerInfo.animalId))
        {
            print("相同的角色" + playerInfo.animalId);
            Destroy(((PlayerController3)hash_playerControl[playerInfo.animalId]).gameObject);
            hash_playerControl.Remove(playerInfo.animalId);
        }

        newPlayer = Instantiate(m_Player, initPosition, transform.rotation) as GameObject;
        newPlayer.name = playerInfo.account;

        PlayerController3 tempPlayerController = newPlayer.GetComponent<PlayerController3>();
        tempPlayerController.vec_MyBirthPoint = initPosition;

        if (playerInfo.equips == null)
        {
            playerInfo.equips = new int[ShopUI.i_countEquip];
        }
        // The second argument is false for the local player and true for everyone else.
        GameObject MyplayerGO = ShopUI.UpdateToMyEquip(playerInfo.equips, playerInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId ? false : true);
        tempPlayerController.IntiaPlayerGO(MyplayerGO);//实现换装

        tempPlayerController.GetComponent<PlayerController3>().SetPlayerInfo(playerInfo, m_NetGameMode);
        // Only the local player gets MorGamePlaying initialized, and only it becomes m_playerGO,
        // the camera target.
        if (playerInfo.animalId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
        {
            tempPlayerController.GetComponent<MorGamePlaying>().Init(MyplayerGO);
            m_playerGO = newPlayer;
        }
        
        hash_playerControl.Add(playerInfo.animalId, tempPlayerController);
    }

    public void DestroyPlayer(int id)
    {
        // Removes the id from all three player tables after telling the controller to destroy
        // itself; an unknown id only logs.
        if (hash_playerControl.ContainsKey(id))
        {
            ((PlayerController3)hash_playerControl[id]).DestroyPlayer();
            hash_PlayerNames.Remove(id);
	        hash_PlayerAccounts.Remove(id);
            hash_playerControl.Remove(id);
        }
        else
        {
            Debug.Log("No This Player , Please Check The Bug !");
        }
    }

    void GameTimeLogic()
    {
        // Truncates each frame to whole milliseconds; for example, a 0.0167 s frame adds 16.
        l_GameTime += (long)(Time.deltaTime * 1000);
    }
    
    public Hashtable GetPlayerControl()
    {
        return hash_playerControl;
    }

    public void CameraSlideDone()
    {
        // Removes the background plane before the camera is pointed at the local player.
        Destroy(m_planeBG);
        if (m_playerGO == null)
        {
            Debug.Log("No target !");
            Debug.Break();
        }
        // The CameraController calls run in order: set the target, snap to it, then set the level
        // direction.
        Camera.main.GetComponent<CameraController>().cameraTarget = m_playerGO.transform;
        Camera.main.GetComponent<CameraController>().InitCameraToTarget();
        Camera.main.GetComponent<CameraController>().InitLevelDirection();
    }

    public void GameGetReadyStart()
    {
        CameraSlideDone();
    }

    public void InstantiateProp(MSG_GamePropInstantiateList PropList)
    {
        // If the assets have not finished loading, the whole list is ignored.
        if (AssetLoadManager.GetThis().b_MutiModeLoadDone)
        {
            for (int i = 0; i < PropList.list.Count; i++)
            {
                GameObject go = AssetLoadManager.GetThis().InstantiateProps(PropList.list[i].id, PropList.list[i].x, 
	                                                                        PropList.list[i].y, PropList.list[i].z);
                // A null result stops the loop, so later entries in the same list are not spawned.
                if (go == null)
                    return;
                // 131 is the id that GetRedHumber hands out and that SnatchHumburg announces as
                // the red hamburger.
                if (PropList.list[i].id == 131)
                {
                    m_PlayingUIComponent.ShowGetRedPlayer(0);
                }

                GameObject effect = Instantiate(Resources.Load("Prefabs/Effect/E_Fluctuating")) as GameObject;
				effect.transform.position = go.transform.position + new Vector3(0, 1f, 0);
				// The spawn effect sits 1 unit above the prop and is removed after 1 second.
				Destroy(effect, 1);
				
                go.GetComponent<cls_Prop>().SetIndex(PropList.list[i].idx);
                go.transform.parent = m_PropObjects.transform;
                // A prop arriving with an idx already in use destroys the older object, and the
                // new one takes its place.
                if (!hash_PropsList.ContainsKey(PropList.list[i].idx))
                {
                    hash_PropsList.Add(PropList.list[i].idx, go);
                }
                else
                {
                    //这里取出GO，需要删除
                    GameObject goDel = (GameObject)hash_PropsList[PropList.list[i].idx];
                    Destroy(goDel);
                    hash_PropsList.Remove(PropList.list[i].idx);
                    hash_PropsList.Add(PropList.list[i].idx, go);
                }
            }
        }
    }

    /// <summary>
    /// An id of 0 means the prop is just removed. Any other id names the player whose controller is
    /// passed to AddBufferAndDestory.
    /// </summary>
    public void GettingProp(MSG_GetProp GettingPropInfo)//删除这个道具
    {
        GameObject go;
        if (hash_PropsList.ContainsKey(GettingPropInfo.idx))
        {
            go = (GameObject)hash_PropsList[GettingPropInfo.idx];
            hash_PropsList.Remove(GettingPropInfo.idx);
        }
        else
        {
            Debug.Log("No this prop !!");
            // For an unknown idx, an empty placeholder object is created and the id is forced to
            // 0, so the branch below destroys it.
            go = new GameObject();
            GettingPropInfo.id = 0;
        }

        if (GettingPropInfo.id == 0)
        {
            if (go != null)
            {
                Destroy(go);
            }
        }
        else
        {
            //找到id对应的角色，播放获得道具动画，销毁自身
            PlayerController3 temp = (PlayerController3)hash_playerControl[GettingPropInfo.id];
            go.SendMessage("AddBufferAndDestory", temp);
        }
    }
	
	public void GetRedHumber(int playerID)//获得红色汉堡包
	{
		PlayerController3 temp = (PlayerController3)hash_playerControl[playerID];
		m_PlayingUIComponent.ShowGetRedPlayer(playerID);
        temp.CreateFoods(new int[] { 131 });
	}
    
    public void ShowTeamScoreInfo(ScoreEvent soreEvent)
    {
        // A team score resets that player's hamburger count to 0 before the UI shows the score.
        SyncHamhurg(soreEvent.id, 0);
        m_PlayingUIComponent.ShowTeamScoreInfo(soreEvent);
    }

    public void HumbugerDrop(MSG_HumbugerDrop drop)
    {
        // drop.i is the player id and drop.n is what DropFoods receives.
        PlayerController3 temp = (PlayerController3)hash_playerControl[drop.i];
		temp.DropFoods(drop.n);
    }
    
    public void ExitToPlayerRoom()
    {
        // Invoke calls the method by name after 15 seconds, so LoadPlayerRoom must keep that exact
        // name.
        Invoke("LoadPlayerRoom", 15.0f);
    }

    public void SetLeftTime(float left)
    {
        f_LeftTime = left;
    }

    public void LoadPlayerRoom()
    {
        Application.LoadLevel("PlayerRoom");
    }

    public void ShowGameFinishInfo(MSG_GameFinalScoreArrayList info)
    {
        // With the new-player prompt setting on, finishing a match resets the hall mode and saves
        // the teaching flag.
        if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
        {
			HallManager.i_HallGameMode = 0;
            GlobalController.GetThis().m_TechingInfo.b_DieDieLeFristDone = true;
            GlobalController.GetThis().SaveTechingInfo();
        }

        m_GameStatus = enum_GameStatus.GameWin;
        // Each player is stopped, its animation speed set to 0, control turned off and its buffs
        // cleared. The other two finish methods repeat this.
        foreach(DictionaryEntry pair in hash_playerControl)
        {
            ((PlayerController3)pair.Value).rigidbody.velocity = Vector3.zero;
            ((PlayerController3)pair.Value).m_Animation.AnimationPlaySpeed(0);
            ((PlayerController3)pair.Value).SetCanControl(false);
            ((PlayerController3)pair.Value).m_BufferManager.RemoveAllBuffer();
        }
        m_PlayingUIComponent.m_DangerAlert.SetActive(false);
        
        GameObject GameFinishInfoUI = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_MultiGameFinish"));
        GameFinishInfoUI.GetComponent<UI_MultiGameFinish>().ShowGameFinishAward(info);
    }

    public void ShowGameFinishInfoLevel2(MSG_GameFinalScoreLevelTwo finalInfo)
    {
		m_GameStatus = enum_GameStatus.GameWin;
        foreach (DictionaryEntry pair in hash_playerControl)
        {
            ((PlayerController3)pair.Value).rigidbody.velocity = Vector3.zero;
            ((PlayerController3)pair.Value).m_Animation.AnimationPlaySpeed(0);
            ((PlayerController3)pair.Value).SetCanControl(false);
            ((PlayerController3)pair.Value).m_BufferManager.RemoveAllBuffer();
        }
        m_PlayingUIComponent.m_DangerAlert.SetActive(false);

        GameObject GameFinishInfoUI = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_MultiGameFinish"));
		// Only this finish path hides the finish UI's player entries before it shows the award.
		GameFinishInfoUI.GetComponent<UI_MultiGameFinish>().HideAllPlayer();
        GameFinishInfoUI.GetComponent<UI_MultiGameFinish>().ShowGameFinishAward(finalInfo);
    }

    public void ShowTeamGameFinishIndo(TeamModeGameFinalScore info)
    {
        m_GameStatus = enum_GameStatus.GameWin;
        foreach (DictionaryEntry pair in hash_playerControl)
        {
            ((PlayerController3)pair.Value).rigidbody.velocity = Vector3.zero;
            ((PlayerController3)pair.Value).m_Animation.AnimationPlaySpeed(0);
            ((PlayerController3)pair.Value).SetCanControl(false);
            ((PlayerController3)pair.Value).m_BufferManager.RemoveAllBuffer();
        }

        GameObject GameFinishInfoUI = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_MultiGameFinish"));
        GameFinishInfoUI.GetComponent<UI_MultiGameFinish>().ShowGameFinishAward(info);
    }

    public void ShowPlayersScore(GameInstantScoreList scoreList)
    {
        m_PlayingUIComponent.ShowPlayerScores(scoreList);
        for (int i = 0; i < scoreList.list.Count; i++)
        {
            // Scores for ids not in the player table still reach the UI, but no controller gets
            // synced.
            if (hash_playerControl.ContainsKey(scoreList.list[i].id))
            {
                ((PlayerController3)hash_playerControl[scoreList.list[i].id]).SyncHamburg(scoreList.list[i].hl);
            }
        }
    }

    public void SnatchHumburg(int beSnatchPlayerID, int playerID, int humberID)
    {
        if (hash_playerControl.ContainsKey(playerID))
        {
            PlayerController3 temp = (PlayerController3)hash_playerControl[playerID];
            temp.AddHumburg(humberID);

            //提示其他人，此时需要判断我自己被抢了还是我自己抢到的食物
            if (beSnatchPlayerID == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)//我被抢了
            {
                if (humberID == 131)
                {                    
                    m_PlayingUIComponent.Showm_Announcement2(((PlayerController3)hash_playerControl[playerID]).GetPlayerNickName() + "刚从你手上抢过红色汉堡");
                }
				
				m_PlayingUIComponent.Showm_Announcement2("啊\n食物被偷了");
            }
            else if (playerID == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)//我抢了
            {
                if (humberID == 131)
                {
                    m_PlayingUIComponent.Showm_Announcement3("保护好你的红色汉堡，获得胜利的唯一条件!");
                }
                else
                {
                    if (hash_playerControl.ContainsKey(beSnatchPlayerID))
                    {
                        m_PlayingUIComponent.Show_PropAlert("成功偷取" + ((PlayerController3)hash_playerControl[beSnatchPlayerID]).GetPlayerNickName() + "的食物");
                    }
                }
                //播放粒子特效
				GameObject effect = Instantiate(Resources.Load("Prefabs/Effect/E_Gold_01_S")) as GameObject;
				effect.transform.position = ((PlayerController3)hash_playerControl[playerID]).transform.position -
				    new Vector3(0,0.2f,0);
				effect.transform.parent = this.transform;
				Destroy(effect, 1);
            }
            
            // CheckBufferTypeExist gives a buffer id above 0 when the snatcher has this buff type,
            // and that buff's elf effect then records another attack.
            int buffid = temp.m_BufferManager.CheckBufferTypeExist(enum_CharaterBufferType.小精灵_偷汉堡);
            if (buffid > 0)
            {
                ((cls_Buffer)temp.m_BufferManager.hash_Buffer[buffid]).go_Effect.GetComponent<cls_Elf>().AddAttackTime();
            }
        }
    }
    
    public void SyncHamhurg(int id , int Num)
    {
        // Ids not in the player table are ignored.
        if (hash_playerControl.ContainsKey(id))
        {
            ((PlayerController3)hash_playerControl[id]).SyncHamburgEX(Num);
        }
    }

    public void SendClosedPlayerID()
    {
        if (hash_playerControl == null || hash_playerControl.Count == 0)
        {
            return;
        }

        // Starting distance limit. For other players at 20 and 35 units the result is the one at
        // 20; with nobody within 1500 units, -1 is sent.
        float f = 1500f;
        int id = -1;

        // Looks up the local player by its own animal id to measure against; that id has to be in
        // the table.
        PlayerController3 tempMyPlayer = (PlayerController3)hash_playerControl[cls_PlayerData.GetPlayerData().GetMyAnimal().animalId];
        foreach (DictionaryEntry pair in hash_playerControl)
        {
            PlayerController3 tempPlayer = (PlayerController3)pair.Value;
            if (tempPlayer.GetPlayerID() != tempMyPlayer.GetPlayerID())
            {
                float temp = Vector3.Distance(tempPlayer.transform.position, tempMyPlayer.transform.position);
                // Because the test is <=, a tie goes to whichever player the Hashtable enumerates
                // later.
                if (temp <= f)
                {
                    f = temp;
                    id = tempPlayer.GetPlayerID();
                }
            }
        }
        
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageClosedPlayerID(id);
    }

    public void SetFootball(GameObject football, int index)
    {
        go_Footballs[index] = football;
    }

    public void MoveFootball(FootballSync data)
    {
        go_Footballs[data.id].GetComponent<FootballController>().StartMoving(data);
    }

    public void ShowTeamScoreInfo(BallScoreEvent soreEvent)
    {
        // Ids above 10000 are looked up as players in the player table. Smaller ids index
        // go_Footballs.
        if (soreEvent.id > 10000)
        {
            //球员归位
            ((PlayerController3)hash_playerControl[soreEvent.id]).PlayerReplaceToStart(GetCameConfig().rebornTime);
            ((PlayerController3)hash_playerControl[soreEvent.id]).b_LockToGoal = false;
        }
        else
        {
            go_Footballs[soreEvent.id].GetComponent<FootballController>().ReplaceToStartPosition();
        }
        m_PlayingUIComponent.ShowFootballTeamScoreInfo(soreEvent);
    }

    public void ResetBallController(int id)
    {
        go_Footballs[id].GetComponent<FootballController>().ResetBallController();
    }

    public PlayerController3 GetPlayerControllerByID(int id)
    {
        // For a missing id the Hashtable indexer returns null, and the cast then yields null.
        return (PlayerController3)hash_playerControl[id];
    }

    public void AddBuffToPlayer(int aid ,int pid)
    {
        GetPlayerControllerByID(aid).GetComponent<NetworkPlayerBufferManager>().TriggerEffectImmediately(pid);
    }

    public static  LevelManager GetThis()
    {
        return m_LevelManager;
    }

    /// <summary>
    /// 添加气泡
    /// </summary>
    /// <param name="bubble"></param>
    public void AddBubble(PutWaterBubble bubble)
    {
        // A wid already present is ignored. New bubbles are placed at height 0 and parented under
        // the prop parent.
        if (!ht_Bubble.ContainsKey(bubble.wid))
        {
            GameObject go = AssetLoadManager.GetThis().InstantiateObject("Pr_Bubble", new Vector3(bubble.x , 0f ,bubble.z) , Quaternion.identity);
            ht_Bubble.Add(bubble.wid, go);
            go.SendMessage("SetIndex", bubble.wid);
            go.transform.parent = m_PropObjects.transform;
        }
    }

    public void HitBubble(HitWaterBubble hitbubble)//删除这个道具
    {
        GameObject go;
        // Same removal pattern as GettingProp: an unknown wId makes a placeholder and forces uId
        // to 0, so it is simply destroyed.
        if (ht_Bubble.ContainsKey(hitbubble.wId))
        {
            go = (GameObject)ht_Bubble[hitbubble.wId];
            ht_Bubble.Remove(hitbubble.wId);
        }
        else
        {
            Debug.Log("No this prop !!");
            go = new GameObject();
            hitbubble.uId = 0;
        }

        if (hitbubble.uId == 0)
        {
            Destroy(go);
        }
        else
        {
            //找到id对应的角色，播放获得道具动画，销毁自身
            PlayerController3 temp = (PlayerController3)hash_playerControl[hitbubble.uId];
            go.SendMessage("AddBufferAndDestory", temp);
        }
    }
}
