/*
 * Acts as the one persistent game controller that survives scene loads and keeps the shared
 * settings, language, audio and level choice. Awake makes sure only one instance exists. It then
 * loads settings from a JSON file and the language from PlayerPrefs, starts the looping background
 * music, and loads the teaching-level progress. Start picks a screen-ratio class and preloads the
 * shop data. Other code reaches the instance through GetThis and changes settings in memory, and
 * those changes reach disk only when SaveSettings or SaveTechingInfo is called.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using System.IO;
using System.Collections.Generic;

public class GlobalController : MonoBehaviour {
	public static Language current_Language = Language.CN;
	public enum_LoginServerPlatform serverPlatform;
	public enum_PurchasePlatform purchacePlatform;
	public static AnimalDailyActive animalDailyActive;
	public int i_NewGuideStep;

	public AudioClip[] audioClips;
	public AudioClip audio_CountDown;
	public AudioClip audio_PaySuccess;

	public AudioSource BGM_Music;
	public AudioSource SOUND_UICommon;//  主要用于各个UI的音效
	
	public enum_GameMode m_GameMode;
	/// <summary>
	/// Replaced in LoadSettings, and static so that the static SaveSettings can serialize it
	/// without an instance.
	/// </summary>
	public static GameSettings m_CurrentGameSettings = new GameSettings ();
	private static string s_SettingFile;
	private static string str_Version;
	
	[HideInInspector]
	public bool b_LoadAssetDone;
	/// <summary>
	/// Singleton slot returned by GetThis and set in Awake by the first instance.
	/// </summary>
	private static GlobalController m_GlobalManager;
	
	public IOS_Generation currentIOS_Genaration = IOS_Generation.Ipad;
	public string BundleIdentifier = string.Empty;
	
	private string s_LoadLevelName = "Level_2";
	public string str_gameVersion = "1.0.0";
	[HideInInspector]
	public SingleLevelLockStatus m_LevelLockStatus;
	
	private GameObject quitGame_GO;
	[HideInInspector]
	public Hashtable hash_SceneResources = new Hashtable();
	public TechingLevelConfiguration m_TechingInfo;
	
	[HideInInspector]
	public string s_ShopDataPreload = string.Empty;
	
	public Hashtable hash_FakeRankingInfo;

	private static Dictionary<string, int> dr;
	
	void Awake ()
	{
		// A duplicate, for example one from reloading the scene that holds this object, destroys
		// itself before it can overwrite the settings or restart the music.
		if (GetThis () != null) {
			Destroy (gameObject);
			return;
		}
		hash_FakeRankingInfo = new Hashtable ();
		
		Application.targetFrameRate = 60;
		m_GlobalManager = this;
		// Must be set before LoadSettings, because both LoadSettings and SaveSettings read this
		// path.
		s_SettingFile = Application.persistentDataPath + FileData.FileData_游戏设置存档;
		LoadSettings ();
		
		BGM_Music.loop = true;
		BGM_Music.Play ();

		
		// Keeps this object, and the audio sources on it, alive across level loads.
		DontDestroyOnLoad (gameObject);
		GetComponent<AssetLoadManager> ().Init ();
		AssetLoadManager.GetThis ().LoginLoad ();
		ReadTechingInfo ();
	}

	
	// Use this for initialization
	IEnumerator Start ()
	{
		GetIOS_Generation ();
		str_Version = str_gameVersion;
		// Preloading runs only when no shop file exists in persistent data yet; otherwise
		// s_ShopDataPreload stays empty.
		if (!File.Exists (Application.persistentDataPath + FileData.FileData_商店文档)) {
			if (Application.platform == RuntimePlatform.Android) {
				// On Android the asset path is read through WWW and the coroutine yields until it
				// finishes, rather than using File.
				WWW www = new WWW (AssetLoadManager.GetAssetDataPath (FileData.FileData_商店文档));
				yield return www;
				s_ShopDataPreload = www.text;
			} else {
				//如果这里在编辑器模式下判断是否存在该文件，进入游戏以后没有点击修改商品后显示，则测试支付就会失败
				if (File.Exists (AssetLoadManager.GetAssetDataPath (FileData.FileData_商店文档))) {
					s_ShopDataPreload = File.ReadAllText (AssetLoadManager.GetAssetDataPath (FileData.FileData_商店文档));
				}
			}
		}
	}

	public static string GetGameVersion ()
	{
		return str_Version;
	}

	/// <summary>
	/// Compares only the second dot-separated part as an integer. For example "1.0.0" against
	/// "1.2.0" gives 0 &lt; 2, so true, while "1.3.0" against "2.0.0" gives 3 &lt; 0, so false.
	/// Fewer than two parts or a non-numeric part throws.
	/// </summary>
	public static bool CheckVersion (string oldVersion, string newVersion)
	{
		bool isDifferent = false;
		string[] oldVersions = oldVersion.Split ('.');
		string[] newVersions = newVersion.Split ('.');
		if (int.Parse (oldVersions [1]) < int.Parse (newVersions [1])) {
			isDifferent = true;
		}
		return isDifferent;
	}

	public static Language LoadLanguage ()
	{
		print ("读语言");
		Language s_lang = Language.CN;
		// When no key is stored, CN is written to PlayerPrefs so that later calls find it.
		if (PlayerPrefs.HasKey ("Language")) {
			print ("读语言2");
			s_lang = (Language)PlayerPrefs.GetInt ("Language");
		} else {
			print ("aaaaaaaaaaaa");
			current_Language = s_lang;
			SaveLanguage (s_lang);
		}
		
		return s_lang;
	}

	public static void SaveLanguage (Language lang)
	{
		PlayerPrefs.SetInt ("Language", (int)lang);
	}


	public void applicationDidEnterBackground ()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork ().Disconnect ();
		cls_ObjectCClass.DestoryLocalPushNotification ();
		// Clears earlier local notifications before scheduling one 86400 seconds, which is one
		// day, later.
		cls_ObjectCClass.CreateLocalPushNotification ("亲，还有任务没有完成哦", 86400, 1);
	}

	void OnApplicationQuit ()
	{
		AssetBundleManager.UnloadAllMirroring (0);
	}

	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				// The null check stops repeated Escape presses from stacking dialogs. Once the box
				// is destroyed, Unity's == null turns true and Escape can open a new one.
				if (quitGame_GO == null) {
					quitGame_GO = Instantiate (Resources.Load ("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
					// The box gets this GameObject and the method name "QuitGame" as its confirm
					// target.
					quitGame_GO.GetComponent<UI_YesOrNoMessageBox> ().Init ("确定要退出游戏吗？", gameObject, "QuitGame", null, string.Empty);
				}
			}
		}
	}

	void QuitGame ()
	{
		Application.Quit ();
	}

	void GetIOS_Generation ()
	{
		// The width/height ratio is matched within 0.01 against known ratios. For example 1136x640
		// gives 1.775 and matches 1.77 (Iphone5), 960x640 gives 1.5 (Iphone4), and 1024x600 gives
		// about 1.7067 (Android_1024_600). A ratio with no match keeps the previous value, which
		// is Ipad by default.
		float w_h = (float)Screen.width / (float)Screen.height;
		if (Mathf.Abs (w_h - 1.333f) < 0.01f) {
			currentIOS_Genaration = IOS_Generation.Ipad;
		} else if (Mathf.Abs (w_h - 1.5f) < 0.01f) {
			currentIOS_Genaration = IOS_Generation.Iphone4;
		} else if (Mathf.Abs (w_h - 1.6f) < 0.01f) {
			currentIOS_Genaration = IOS_Generation.Android_16_10;
		} else if (Mathf.Abs (w_h - (1.666f)) < 0.01f) {
			currentIOS_Genaration = IOS_Generation.Android_5_3;
		} else if (Mathf.Abs (w_h - (1.706f)) < 0.01f) {
			currentIOS_Genaration = IOS_Generation.Android_1024_600;
		} else if (Mathf.Abs (w_h - 1.77f) < 0.01f) {
			currentIOS_Genaration = IOS_Generation.Iphone5;
		}
	}

	#region 游戏设置
	/// <summary>
	/// The settings setters below only change memory, so SaveSettings must be called to keep the
	/// change.
	/// </summary>
	public void ChangeGameControl (int id)
	{
		print ("i_ControlType" + id);
		m_CurrentGameSettings.i_ControlType = id;
	}

	public void ChangeIsShowNewPlayerMention (bool isShow)
	{
		m_CurrentGameSettings.b_NewPlayerMention = isShow;
	}

	public void UpdateMusicVolume (float f_Volume)
	{
		m_CurrentGameSettings.f_MusicVolume = f_Volume;
		BGM_Music.volume = m_CurrentGameSettings.f_MusicVolume;
	}

	public void UpdateSoundVolume (float f_Volume)
	{
		m_CurrentGameSettings.f_SoundVolume = f_Volume;
		SOUND_UICommon.volume = m_CurrentGameSettings.f_SoundVolume;
	}

	/// <summary>
	/// UI通用按钮音效
	/// </summary>
	public void PlayUICommonSound ()
	{
		SOUND_UICommon.Play ();
	}
	
	/// <summary>
	/// UI确定按键的通用音效
	/// </summary>
	public void PlayUICommonSoundSure ()
	{
		// Index 0 of audioClips is the confirm sound and index 1 the return sound, so the array
		// needs at least two entries.
		SOUND_UICommon.clip = audioClips [0];
		PlayUICommonSound ();
	}
	
	/// <summary>
	/// UI返回按键的通用音效
	/// </summary>
	public void PlayUICommonSoundReturn ()
	{
		SOUND_UICommon.clip = audioClips [1];
		PlayUICommonSound ();
	}
	
	/// <summary>
	/// 倒计时结束音效
	/// </summary>
	public void PlayUICommonSoundCountDown ()
	{
		SOUND_UICommon.clip = audio_CountDown;
		// Only the countdown sound resets loop; the other UI sounds play with whatever loop value
		// SOUND_UICommon already has.
		SOUND_UICommon.loop = false;
		PlayUICommonSound ();
	}
	
	/// <summary>
	/// 支付成功音效
	/// </summary>
	public void PlayUICommonSoundPaySuccess ()
	{
		SOUND_UICommon.clip = audio_PaySuccess;
		PlayUICommonSound ();
	}

	/// <summary>
	/// 设置要加载的关卡名字
	/// </summary>
	/// <param name="s_TempLevelName">S_ temp level name.</param>
	public void SetLoadLevelName (string s_TempLevelName)
	{
		s_LoadLevelName = s_TempLevelName;
	}

	public string GetLoadLevelName ()
	{
		return s_LoadLevelName;
	}
	
	public void StopBGMusic ()
	{
		BGM_Music.Stop ();
	}

	public void PlayBGMusicOnShot (string str)
	{
		// Plays a clip from Resources/Music once without looping; PlayBGMusic is the looping
		// version. A name with no match gives a null clip.
		BGM_Music.clip = Resources.Load ("Music/" + str) as AudioClip;
		print ("Music/" + str);
		BGM_Music.loop = false;
		BGM_Music.Play ();
	}
	
	/// <summary>
	/// 播放背景音乐
	/// </summary>
	/// <param name="str">名字</param>
	public void PlayBGMusic (string str)
	{
		BGM_Music.clip = Resources.Load ("Music/" + str) as AudioClip;
		print ("Music/" + str);
		BGM_Music.loop = true;
		BGM_Music.Play ();
	}
	
	/// <summary>
	/// 保存游戏设置
	/// </summary>
	public static void SaveSettings ()
	{
		// Language goes to PlayerPrefs, while the other settings go to the JSON file at
		// s_SettingFile.
		SaveLanguage (current_Language);
		string s = JsonWriter.Serialize (m_CurrentGameSettings);
		File.WriteAllText (s_SettingFile, s);
	}

	/// <summary>
	/// 加载游戏设置
	/// </summary>
	public void LoadSettings ()
	{
		print ("读取游戏设置");
		FileInfo file = new FileInfo (s_SettingFile);
		// With no file, a default GameSettings with volumes of 0.5 is created and written straight
		// away, so the next launch finds it.
		if (file.Exists) {
			string json = File.ReadAllText (s_SettingFile);
			m_CurrentGameSettings = JsonReader.Deserialize<GameSettings> (json);
		} else {
			m_CurrentGameSettings = new GameSettings ();
			SaveSettings ();
		}
		
		// The loaded volumes are applied directly to the two audio sources, which must be assigned
		// before Awake runs.
		BGM_Music.volume = m_CurrentGameSettings.f_MusicVolume;
		SOUND_UICommon.volume = m_CurrentGameSettings.f_SoundVolume;

		current_Language =  LoadLanguage ();
	}
	#endregion

	#region 运行信息显示 
	public void OnGUI ()
	{
	}

	#endregion

	#region 加载
	/// <summary>
	/// 加载物件
	/// </summary>
	/// <returns>物件实例</returns>
	public GameObject InstantiateObject (string s_ObjectName)
	{
		return AssetLoadManager.GetThis ().InstantiateObject (s_ObjectName);
	}
	#endregion

	#region 其他
	[System.Serializable]
	public class GameSettings
	{
		public int i_NewGuideStep;
		public float f_SoundVolume = 0.5f;
		public float f_MusicVolume = 0.5f;
		public int i_ControlType = 1;
		public bool b_NewPlayerMention = true;
	}

	public void SetGameMode (string level)
	{
		// In the SinglePlay scene the level name is ignored. Elsewhere only Level_1 to Level_5 are
		// mapped, and any other name leaves m_GameMode unchanged.
		if (Application.loadedLevelName == "SinglePlay") {
			m_GameMode = enum_GameMode.Single_通关模式;
		} else {
			switch (level) {
			case "Level_1":
				m_GameMode = enum_GameMode.Multi_积分模式;
				break;
			case "Level_2":
				m_GameMode = enum_GameMode.Multi_抢食物;
				break;
			case "Level_3":
				m_GameMode = enum_GameMode.Multi_踢足球;
				break;
			case "Level_4":
				m_GameMode = enum_GameMode.Multi_偷食物;
				break;
			case "Level_5":
				m_GameMode = enum_GameMode.Multi_一起送汉堡;
				break;
			}
		}
	}

	public static string GetRealServerFileName (string s)
	{
		// Adds the current server port to the name, for example "shop" with port 9933 becomes
		// "shop_9933.txt".
		return s + "_" + cls_SmartFoxNetwork.GetSmartFoxNetwork ().serverPort + ".txt";
	}

	public bool IfNewGuideLevel ()
	{
		// Substring(6) skips the "Level_" prefix. For example "Level_93" gives 93 > 90, so true,
		// and "Level_2" gives false. A name without a number after the prefix throws.
		return System.Convert.ToInt32 (s_LoadLevelName.Substring (6)) > 90 ? true : false;
	}
	#endregion

	#region 教学关读取
	void ReadTechingInfo ()
	{
		// Loads teaching progress from persistent data. If the file is missing, a default
		// configuration is built and written to disk.
		FileInfo file = new FileInfo (Application.persistentDataPath + FileData.FileData_教学关卡进度信息);
		if (file.Exists) {
			string json = File.ReadAllText (Application.persistentDataPath + FileData.FileData_教学关卡进度信息);
			m_TechingInfo = JsonReader.Deserialize<TechingLevelConfiguration> (json);
		} else {
			m_TechingInfo = new TechingLevelConfiguration ();
			m_TechingInfo.status = new int[5];
			for (int i = 0; i < 4; i++) {
				m_TechingInfo.status [i] = 0;
			}
			m_TechingInfo.b_CollectCoinFristIn = false;
			m_TechingInfo.b_CollectCoinSecondIn = false;
			m_TechingInfo.b_BackToHallFrist = false;
			m_TechingInfo.b_BeginGameModeUISecond = false;
			m_TechingInfo.b_AskToInControlGuide = false;
			m_TechingInfo.b_ClickMultiMode = false;
			m_TechingInfo.b_ClickDieDieLe = false;
			m_TechingInfo.b_DieDieLeFristIn = false;
			m_TechingInfo.b_DieDieLeFristDone = false;
			m_TechingInfo.b_DieDieLeShowGetReward = false;
			m_TechingInfo.b_ShopBuyItemDone = false;
			m_TechingInfo.b_ShowDaTingDone = false;
			string s = JsonWriter.Serialize (m_TechingInfo);
			File.WriteAllText (Application.persistentDataPath + FileData.FileData_教学关卡进度信息, s);
		}
	}

	public void SaveTechingInfo ()
	{
		// Callers change m_TechingInfo and then call this method to write the whole object back to
		// the same file that ReadTechingInfo uses.
		string s = JsonWriter.Serialize (m_TechingInfo);
		File.WriteAllText (Application.persistentDataPath + FileData.FileData_教学关卡进度信息, s);
	}
	#endregion

	public static GlobalController GetThis ()
	{
		// Returns null until the first Awake has run.
		return m_GlobalManager;
	}
}
