/*
 * Loads and builds a single-player level. The Start coroutine resolves a lightmap, switches the
 * game mode and loads food scores. It then creates two root objects, starts AssetLoadManager's
 * loading, and reads the settings, scene-object, props, camera-slider and food-drop data. It
 * fetches these through WWW on the Windows web player and reads them from disk elsewhere, then
 * sets b_LoadConfigDone. Update waits for that flag and AssetLoadManager's b_SingleModeLoadDone,
 * builds the scene once and counts down f_DelayBeginGame. It then adds the level's game-logic
 * component and starts play, either directly or after the camera slide via CameraSlideDone.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class SingleModeManager : MonoBehaviour
{
    /// <summary>
    /// Destroyed when the start countdown ends, if it is set.
    /// </summary>
    public GameObject loadingImg;
    /// 是否已经初始化场景
    bool b_InitScene = false;
	/// 场景障碍物、建筑物、道路资源集
	public GameObject player;
	private GameObject m_SceneObjects;
	private GameObject m_ScenePropsObjects;
	private GameObject go_Player;
	
    public GameObject UIController;
	public DemoUIManager m_UI;
	//Load Level Name
	[HideInInspector]
	public string s_LoadLevelName;
	//Time Factor Show Animation When Player Get Food
	public float f_DelayBeginGame = 5;
	/// <summary>
	/// Filled in Start; provides f_TotalTimes, i_TimeIntegralFactor and i_LevelFoodNum.
	/// </summary>
	SingleMode_GameSetting m_GameSettings;
	//from camera slider json data info to control slide
	[HideInInspector]
	public string s_SliderInfo = string.Empty;
	//from server to load data each level has number of food and food drop speed.
	[HideInInspector]
	public string s_CharaterDataInfo = string.Empty;
	/// <summary>
	/// Set as the last step of Start so Update never builds the scene from partly read data.
	/// </summary>
	bool b_LoadConfigDone = false;
	
	/// <summary>
	/// Returns null until Start has read the settings file.
	/// </summary>
	public SingleMode_GameSetting GetSetting()
	{
		return m_GameSettings;	
	}
	
    /// <summary>
    /// 场景对象
    /// </summary>
    cls_SenceObjectInfo[] temp_SceneObjects;
    /// <summary>
    /// 场景道具
    /// </summary>
    cls_SenceObjectInfo[] temp_SceneObjects2;
	
    IEnumerator Start()
    {
        // Level names have the form "Level_N", and later code parses N from character 6 onward.
        s_LoadLevelName = GlobalController.GetThis().GetLoadLevelName();

		/// Open Lightmap
		if(s_LoadLevelName == "Level_94")
		{
			// Level_94 reuses the multiplayer level-1 lightmap prefab. The flag is only set if
			// instantiation returns an object.
			GameObject go = Resources.Load("Prefabs/Lightmap/Lightmap_Mutiplay_Level_1") as GameObject;
			if(go)
			{
				GameObject temp = Instantiate(go) as GameObject;
				if(temp)
				{
					Debug.Log("Lightmap Open !");
					b_LightmapOpen = true;
				}
			}
		}
		
       // Every level also tries its own single-play prefab, e.g.
       // "Prefabs/Lightmap/Lightmap_SinglePlay_Level_3". Either prefab turns lightmapping on,
       // which selects the "_Lightmap" JSON below.
       GameObject go_Temp_Lightmap =  Resources.Load("Prefabs/Lightmap/Lightmap_SinglePlay_" + s_LoadLevelName) as GameObject;
        if (go_Temp_Lightmap)
        {
            GameObject temp = Instantiate(go_Temp_Lightmap) as GameObject;
            if (temp)
            {
                Debug.Log("Lightmap Open !");
				b_LightmapOpen = true;
            }
        }		
		
       //切换游戏模式
       GlobalController.GetThis().m_GameMode =  enum_GameMode.Single_通关模式;

       //加载食物分数
       LoadFoodScore();
		
       // Set in the synchronous part of the coroutine before its first yield. GetThis returns null
       // until this line runs.
       m_SingleModeManager = this;
       // Root for buildings and roads. InitSceneResources parents them here and static-batches
       // this root.
       GameObject go_Temp = new GameObject();
       go_Temp.name = "SceneObjects";
       m_SceneObjects = go_Temp;
       m_SceneObjects.transform.position = Vector3.zero;
       m_SceneObjects.transform.rotation = Quaternion.identity;
       m_SceneObjects.isStatic = true;

       // Root for props. It is not batched, and InitPlayer finds PlayerBirthPoint under it by
       // path.
       GameObject go_Temp2 = new GameObject();
       go_Temp2.name = "ScenePropsObjects";
       m_ScenePropsObjects = go_Temp2;
       m_ScenePropsObjects.transform.position = Vector3.zero;
       m_ScenePropsObjects.transform.rotation = Quaternion.identity;
       m_ScenePropsObjects.isStatic = true;
       
       // This only starts loading; Update polls b_SingleModeLoadDone before building anything.
       AssetLoadManager.GetThis().SingleModeLoad();
		
		//Load Game Impacting Variable From Server
       if (Application.platform == RuntimePlatform.WindowsWebPlayer)
       {
           // Each web-player read yields until the WWW request finishes, so Start spans several
           // frames there. Other platforms read synchronously.
           WWW www = new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/GameSettings/SinglePlay_LevelSetting.txt"));
           yield return www;
           m_GameSettings = JsonReader.Deserialize<SingleMode_GameSetting>(www.text);
       }
       else
       {
           string temp_JsonData = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/GameSettings/SinglePlay_LevelSetting.txt"));
           m_GameSettings = JsonReader.Deserialize<SingleMode_GameSetting>(temp_JsonData);
       }

	 // Level_94 takes the MultiPlay Level_1 layout. Other levels use "/JsonData/<loaded
	 // scene>/<level>.json", with a "_Lightmap" suffix when lightmapping is on; scene S and
	 // Level_3 with a lightmap give "/JsonData/S/Level_3_Lightmap.json".
	 string temp_JsonData1 = string.Empty;
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
			if(s_LoadLevelName == "Level_94")
			{
				string path = string.Empty;
				if(b_LightmapOpen)
				{
					path = "/JsonData/MultiPlay/Level_1_Lightmap.json";
				}
				else
				{
					path = "/JsonData/MultiPlay/Level_1.json";
				}
				
				WWW www = new WWW(AssetLoadManager.GetAssetDataPath(path));
					yield return www;
				temp_JsonData1 = www.text;
			}
			else
			{
				string path = string.Empty;
				if(b_LightmapOpen)
				{
					path = "/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + "_Lightmap.json";
				}
				else
				{
					path = "/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + ".json";
				}
				WWW www = new WWW(AssetLoadManager.GetAssetDataPath(path));
				yield return www;
				temp_JsonData1 = www.text;
			}
        }
        else
        {
		if(s_LoadLevelName == "Level_94")
		{
			if(b_LightmapOpen)
			{
				temp_JsonData1 = File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/MultiPlay/Level_1_Lightmap.json"));
			}
			else
			{
				temp_JsonData1 = File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/MultiPlay/Level_1.json"));
			}
		}
		else
		{
			string path = string.Empty;
			if(b_LightmapOpen)
			{
				path = "/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + "_Lightmap.json";
			}
			else
			{
				path = "/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + ".json";
			}
			temp_JsonData1 = File.ReadAllText(AssetLoadManager.GetAssetDataPath(path));
		}	
           

        }
        // Entries carry path, transform, i_LightMapIndex and lightmap offset, which
        // InitSceneResources consumes.
        temp_SceneObjects = JsonReader.Deserialize<cls_SenceObjectInfo[]>(temp_JsonData1);



        // The props file has no lightmap variant and no Level_94 special case.
        string temp_JsonData2 = string.Empty;
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            WWW www = new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + "_Props.json"));
            yield return www;
            temp_JsonData2 = www.text;
        }
        else
        {
            temp_JsonData2 = File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + "_Props.json"));
	    	
        }
        temp_SceneObjects2 = JsonReader.Deserialize<cls_SenceObjectInfo[]>(temp_JsonData2);
		
		///Load Camera Slider Config From Server
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
			string tempPath = string.Empty;	
			// On the web player the slider file is requested unconditionally. Elsewhere it is read
			// only if it exists, otherwise s_SliderInfo stays empty.
			tempPath = "/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + "_CameraSlider.json";
            WWW www = new WWW(AssetLoadManager.GetAssetDataPath(tempPath));
            yield return www;
            s_SliderInfo = www.text;
        }
        else
        {
            
		    string tempPath = string.Empty;	
			tempPath = "/JsonData/" + Application.loadedLevelName + "/" + s_LoadLevelName + "_CameraSlider.json";
			if(File.Exists(AssetLoadManager.GetAssetDataPath(tempPath)))
			{
				s_SliderInfo = File.ReadAllText(AssetLoadManager.GetAssetDataPath(tempPath));
			}
        }
		///Load Level Food Nums And Food Drop Speed From Server
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            WWW www = new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/GameSettings/SinglePlay_FoodDropSpeed.txt"));
            yield return www;
            s_CharaterDataInfo = www.text;
        }
        else
        {
            s_CharaterDataInfo = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/GameSettings/SinglePlay_FoodDropSpeed.txt"));
        }

        // b_LoadConfigDone is the only signal Update checks before building.
        b_LoadConfigDone = true;
    }

    private GameLogic_Single m_GameLogic;
    void Update()
    {
        // b_InitScene becomes true inside InitSceneResources, so the scene is built exactly once.
        if (b_InitScene == false && AssetLoadManager.GetThis().b_SingleModeLoadDone == true&&b_LoadConfigDone)
        {
            //Load And Init Level Prefabs To The Game
            InitSceneResources();
        }

		///End The Loading Animation
       if (b_InitScene == true && f_DelayBeginGame > 0)
        {
            // The countdown starts only after the scene exists. Once it goes negative, the >0 test
            // stops this block from running again.
            f_DelayBeginGame -= Time.deltaTime;
            if (f_DelayBeginGame < 0)
            {
                if (loadingImg != null)
                {
                    Destroy(loadingImg);
                }
				
				//Create GameLogic
                m_GameLogic = LoadGameLogic(s_LoadLevelName);
                float f_time = 0;
                // Substring(6) drops "Level_", so "Level_12" gives 12. Levels below 90 take
                // f_TotalTimes[num - 1], e.g. Level_3 uses index 2, and levels 90 and above get 0.
                int num = System.Convert.ToInt32(s_LoadLevelName.Substring(6));
                if (num < 90)
                {
                    f_time = m_GameSettings.f_TotalTimes[num - 1];
                }
                else
                {
                    f_time = 0;
                }
                m_GameLogic.Init(f_time, m_GameSettings.i_TimeIntegralFactor);
				
				//Show View Slider Camera To Player Point Or Single Camera View
                if (Camera.main.GetComponent<cls_CameraSlider>().enabled)
                {
                    // Camera.main must carry a cls_CameraSlider. When it is enabled, the game
                    // start waits for the slide; otherwise play begins at once.
                    Camera.main.GetComponent<cls_CameraSlider>().BeginSliding();
                }
                else
                {
					//Start The Game
                    GameGetReadyStart();
                }
            }
        }
    }
    
    public void InitSceneResources()
    {
        Debug.Log("Begin Init Scene ...");

        // Entries with a null name are skipped. Scale is applied after instantiation, and each
        // object is parented under the batched root and marked static.
        for (int i = 0; i < temp_SceneObjects.Length; i++)
        {
            if (temp_SceneObjects[i].name != null)
            {
                GameObject go_Temp = AssetLoadManager.GetThis().InstantiateObject(temp_SceneObjects[i].path, temp_SceneObjects[i].getPostion(), temp_SceneObjects[i].getRotation());
                go_Temp.transform.localScale = temp_SceneObjects[i].getScale();
                go_Temp.name = temp_SceneObjects[i].name;
                go_Temp.transform.parent = m_SceneObjects.transform;
				
				go_Temp.isStatic = true;
				
				if(b_LightmapOpen)
				{
				if(go_Temp.renderer)
				{
					// Only indexes from 0 to 254 are assigned to the renderer. Negative values and
					// 255 fall through to the no-lightmap branch.
					if(temp_SceneObjects[i].i_LightMapIndex >= 0 && temp_SceneObjects[i].i_LightMapIndex != 255)
					{
						go_Temp.renderer.lightmapIndex = temp_SceneObjects[i].i_LightMapIndex;
						go_Temp.renderer.lightmapTilingOffset = temp_SceneObjects[i].getLightmapOffset();
					}
					else 
					{
						go_Temp.renderer.lightmapIndex = -1;
						// sharedMaterial is the material asset shared by renderers, so replacing
						// its shader changes every object that uses that Diffuse material.
						if(go_Temp.renderer.sharedMaterial.shader.name == "Diffuse")
						{
							go_Temp.renderer.sharedMaterial.shader = Shader.Find("ICar/VertexColor");
						}
					}
				}
				}
				else
				{
					if(go_Temp.renderer)
					{
						go_Temp.renderer.lightmapIndex = -1;
						if(go_Temp.renderer.sharedMaterial.shader.name == "Diffuse")
						{
							go_Temp.renderer.sharedMaterial.shader = Shader.Find("ICar/VertexColor");
						}
					}
				}
            }
        }
	
	for (int i = 0; i < temp_SceneObjects2.Length; i++)
	{
	    // Props get no static flag or lightmap handling and are left out of batching.
	    if (temp_SceneObjects2[i].name != null)
	    {
	        GameObject go_Temp = AssetLoadManager.GetThis().InstantiateObject(temp_SceneObjects2[i].path, temp_SceneObjects2[i].getPostion(), temp_SceneObjects2[i].getRotation());
	        go_Temp.transform.localScale = temp_SceneObjects2[i].getScale();
	        go_Temp.name = temp_SceneObjects2[i].name;
	        go_Temp.transform.parent = m_ScenePropsObjects.transform;
	    }
	}

	//Let All Building Combine For Rendering
        StaticBatchingUtility.Combine(m_SceneObjects);

        // The combine above covers only m_SceneObjects. Setting this flag stops the rebuild and
        // starts the Update countdown.
        b_InitScene = true;

        Debug.Log("Init Scene Done...");
    }

    /// <summary>
    /// 初始化场景Level
    /// </summary>
    public void InitLevelDirection()
    {
        // Disables the player's b_FaceToCamera and aligns LevelDirection to the camera's yaw only,
        // creating it if absent. Pitch and roll stay zero.
        if (GameObject.Find("Player"))
        {
            GameObject.Find("Player").GetComponent<cls_Player>().b_FaceToCamera = false;
        }
        if (!GameObject.Find("LevelDirection"))
        {
            GameObject go_Level = new GameObject();
            go_Level.name = "LevelDirection";
            go_Level.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
        }
        else
        {
            GameObject go_Level = GameObject.Find("LevelDirection");
            go_Level.transform.eulerAngles = new Vector3(0, Camera.main.transform.eulerAngles.y, 0);
        }
    }
	
	//Add Different Level Game Logic
    public GameLogic_Single LoadGameLogic(string level)
    {
        // Every call adds a new component to this GameObject. Unlisted levels get the base
        // GameLogic_Single.
        switch (level)
        {
            case "Level_3":
                return gameObject.AddComponent<GameLogic_MisteryTreasure2>();
            case "Level_4":
                return gameObject.AddComponent<GameLogic_CollectCoins>();
            case "Level_5":
                return gameObject.AddComponent<GameLogic_StackFood>();
            case "Level_6":
                return gameObject.AddComponent<GameLogic_PushOilBox>();
            case "Level_7":
                return gameObject.AddComponent<GaneLogic_CollectSameFoods>();
            case "Level_8":
                return gameObject.AddComponent<GameLogic_SendFoodDirectly>();
            case "Level_9":
                return gameObject.AddComponent<GameLogic_ProtectFood>();
            case "Level_10":
                return gameObject.AddComponent<GameLogic_CollectFoods>();
			case "Level_94":
                return gameObject.AddComponent<GameLogic_DieDieLe>();
            default:
                return gameObject.AddComponent<GameLogic_Single>();
        }
    }

	//If Slide Camera Is Done , Start Game ..
    public void CameraSlideDone()
    {
        // m_GameLogic must already exist, which holds once Update has run the countdown branch.
        Invoke("GameGetReadyStart", 1.0f);
    }

	//Start Game
    public void GameGetReadyStart()
    {
        m_GameLogic.LogicBegin();
    }
    
    public GameObject GetPlayer()
    {
        // Null until InitPlayer has run.
        return go_Player;
    }
	
	//Init Camera For Player
    public SinglePlayerController InitPlayer()
    {
        // PlayerBirthPoint must come from the props data, so the scene has to be built before this
        // call. The player starts with control disabled and the camera following it.
        Vector3 temp_pos = GameObject.Find("/ScenePropsObjects/PlayerBirthPoint").transform.position;
        go_Player = Instantiate(player, temp_pos, Quaternion.identity) as GameObject;
        go_Player.name = "Player";
        go_Player.GetComponent<SinglePlayerController>().b_PlayerControl = false;

        Camera.main.GetComponent<CameraSinglePlay>().SetTarget(go_Player.transform);

        return go_Player.GetComponent<SinglePlayerController>();
    }
    
    public int GetBeginningFoodNum()
    {
        // Guide levels read index 0. Other levels use N - 1, e.g. Level_5 reads i_LevelFoodNum[4].
        int i;
		if(GlobalController.GetThis().IfNewGuideLevel())
		{
			i = 0;
		}
		else
		{
			i = System.Convert.ToInt32(s_LoadLevelName.Substring(6)) - 1;
		}
        return m_GameSettings.i_LevelFoodNum[i];
    }

    /// <summary>
    /// 设置摄像头迷糊程度
    /// </summary>
    /// <param name="blurTime">Blur time.</param>
    public void SetMainCameraBlur(float blurTime)
    {
        // Blur is enabled for blurTime seconds. If the BlurEffect is missing or already on,
        // nothing happens and the running blur is not extended.
        StartCoroutine(SetCameraBlur(blurTime));
    }
    private IEnumerator SetCameraBlur(float blurTime)
    {
        BlurEffect temp_BlurEffect = Camera.main.GetComponent<BlurEffect>();
        if (temp_BlurEffect && !temp_BlurEffect.enabled)
        {
            temp_BlurEffect.enabled = true;
            yield return new WaitForSeconds(blurTime);
            temp_BlurEffect.enabled = false;
        }
    }

    public GameLogic_Single GetGameLoginc() {
        return m_GameLogic;
    }

    private static SingleModeManager m_SingleModeManager;
    public static SingleModeManager GetThis()
    {
        return m_SingleModeManager;
    }
   /// <summary>
   /// Maps propId to score; it is shared by all instances through static fields.
   /// </summary>
   static Hashtable m_foodScoreHT;

    private static GameConfig m_GameConfig;
    /// <summary>
    /// The static m_GameConfig guard loads the file once per session. A missing file leaves
    /// m_GameConfig null, so a later call tries again. A repeated propId makes Hashtable.Add throw.
    /// </summary>
    private void LoadFoodScore()
    {
        if (m_GameConfig != null)
            return;
        
        FileInfo userInfoFile = new FileInfo(Application.persistentDataPath + FileData.FileData_游戏配置文档);
        if (userInfoFile.Exists)
        {
            string jsonData = File.ReadAllText(Application.persistentDataPath + FileData.FileData_游戏配置文档);//存档
            m_GameConfig = JsonReader.Deserialize<GameConfig>(jsonData);
            if (m_foodScoreHT == null)
            {
                m_foodScoreHT = new Hashtable();
            }

            foreach (var item in m_GameConfig.humScoreList)
            {
                m_foodScoreHT.Add(item.propId, item.score);
            }
        }
        else
        {
            m_foodScoreHT = null;
        }

    }


    public static int GetFoodScore(int propID)
    {
        // With no loaded table, or an unknown propId, every prop scores 10.
        if (m_foodScoreHT != null && m_foodScoreHT.Contains(propID))
        {
            return (int)m_foodScoreHT[propID];
        }

        return 10;
    }

	
	/// <summary>
	/// Set in Start when a lightmap prefab is instantiated. It selects the "_Lightmap" scene JSON
	/// and whether lightmap indexes are applied.
	/// </summary>
	bool b_LightmapOpen = false;
}
