// The host's part of the engine: the game's scenes and prefabs are not in this repository, so the
// host builds the objects that the start path needs (Login scene, the hall's root and the prefabs
// they load) and hands them to the engine stand-in. Art and music stay blank placeholders.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>Server address and port the game is pointed at (its own ip.ini and shopListServerName).</summary>
		public static string ServerAddress = "127.0.0.1";
		public static int ServerPort = 9000;

		/// <summary>Sets the engine's folders and the game's server setting, registers the start prefabs and the scene builder.</summary>
		public static void Setup(string dataFolder)
		{
			Application.persistentDataPath = dataFolder;
			Application.streamingAssetsPath = FindStreamingAssets();
			File.WriteAllText(Path.Combine(dataFolder, "ip.ini"), ServerAddress);
			RegisterPrefabs();
			Engine.SceneBuilder = Build;
		}

		public static string FindStreamingAssets()
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string path = Path.Combine(dir.FullName, "src", "StreamingAssets");
				if (Directory.Exists(path)) return path;
			}
			throw new DirectoryNotFoundException("src/StreamingAssets");
		}

		static void Build(string scene)
		{
			switch (scene)
			{
				case "Login": BuildLogin(); break;
				case "hall":
				case "Hall": BuildHall(); break;
				default: Debug.Log("[host] no scene builder for " + scene); break;
			}
		}

		// ---------------------------------------------------------------- prefabs

		/// <summary>An empty prefab registered under the path; what is added to it afterwards stays part of it.</summary>
		public static GameObject Prefab(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			Engine.RegisterAsset(path, go);
			return go;
		}

		public static void RegisterPrefabs()
		{
			GameObject net = Prefab("Prefabs/Base/SmartFoxNetWork");
			cls_SmartFoxNetwork sfn = net.AddComponent<cls_SmartFoxNetwork>();
			sfn.shopListServerName = ServerAddress;
			sfn.serverPort = ServerPort;

			Prefab("Prefabs/Base/PlayerData").AddComponent<cls_PlayerData>();

			GameObject waitting = Prefab("Prefabs/UI/UI_Waitting");
			waitting.AddComponent<UI_WaittingAnim>().go_Animation = Child(waitting, "Animation", typeof(UISprite));

			GameObject box = Prefab("Prefabs/UI/UI_SystemMessageBox");
			Wire(box.AddComponent<UI_SystemMessgeBox>());
			Button(box, "Button_OK", box, "OnCallBackDestroy");

			GameObject yesNo = Prefab("Prefabs/UI/UI_YesOrNoMessageBox");
			Wire(yesNo.AddComponent<UI_YesOrNoMessageBox>());
			Button(yesNo, "Button_Yes", yesNo, "CallBackTrueFunc");
			Button(yesNo, "Button_No", yesNo, "CallBackFalseFunc");

			GameObject talking = Prefab("Prefabs/Talking/UI_talking");
			Child(Child(talking, "Camera"), "Anchor");
			Wire(talking.AddComponent<TalkingManager>());
		}

		// ---------------------------------------------------------------- scenes

		/// <summary>The Login scene: GlobalController + AssetLoadManager with their two AudioSources, and UI_Login/LoginManager.</summary>
		public static void BuildLogin()
		{
			GameObject global = new GameObject("GlobalManager");
			global.SetActive(false);
			GlobalController gc = global.AddComponent<GlobalController>();
			AssetLoadManager loader = global.AddComponent<AssetLoadManager>();
			loader.s_Urls = new string[0];			// the levels' bundle lists; their prefabs are not in this repository
			loader.s_MutiUrls = new string[0];
			gc.BGM_Music = Child(global, "BGM_Music", typeof(AudioSource)).GetComponent<AudioSource>();
			gc.SOUND_UICommon = Child(global, "SOUND_UICommon", typeof(AudioSource)).GetComponent<AudioSource>();
			gc.audioClips = new AudioClip[] { new AudioClip(), new AudioClip() };
			global.SetActive(true);

			GameObject login = new GameObject("UI_Login");
			GameObject managerGO = Child(login, "LoginManager");
			managerGO.SetActive(false);
			LoginManager manager = managerGO.AddComponent<LoginManager>();
			Wire(manager);
			manager.m_GlobalManager = global;
			manager.m_ForgotPassword.SetActive(false);
			manager.m_Register.SetActive(false);
			managerGO.SetActive(true);
			Button(login, "Button_Guest", managerGO, "OnCallBackDownLoadVersion");
			Button(login, "Button_Login", managerGO, "CallbackLogin");
		}

		/// <summary>The hall's root: HallManager with the labels and panels it sets on entry (the options screen, closed, with
		/// its checkboxes and sliders), and UI_HallNewGuideManager.</summary>
		public static void BuildHall()
		{
			GameObject hall = new GameObject("HallManager");
			hall.SetActive(false);
			HallManager manager = hall.AddComponent<HallManager>();
			UI_HallNewGuideManager guide = hall.AddComponent<UI_HallNewGuideManager>();
			Wire(guide);
			manager.button_Mission = guide.button_Mission;
			GameObject option = manager.m_GameOption = Child(hall, "m_GameOption", typeof(UILabel));	// the options screen holds its settings
			manager.m_ControlCheck = new GameObject[] { Child(option, "Control0", typeof(UICheckbox)), Child(option, "Control1", typeof(UICheckbox)) };
			manager.m_isShowNewPlayerMention = new GameObject[] { Child(option, "Mention0", typeof(UICheckbox)), Child(option, "Mention1", typeof(UICheckbox)) };
			manager.m_roomCheckBoxGO = new GameObject[] { Child(hall, "RoomTab0", typeof(UICheckbox)), Child(hall, "RoomTab1", typeof(UICheckbox)) };
			manager.m_soundSlider = Child(option, "m_soundSlider", typeof(UISlider));
			manager.m_musicSlider = Child(option, "m_musicSlider", typeof(UISlider));
			Wire(manager);
			manager.m_ShoppingMall = null;		// the shop is made when it first opens
			manager.m_GameRoomUI.SetActive(false);	// the room list and the options start closed
			manager.m_GameRoomList.SetActive(false);
			manager.m_GameOption.SetActive(false);
			hall.SetActive(true);
		}

		// ---------------------------------------------------------------- building blocks

		public static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>A button as the scenes have them: a click (OnClick) calls target.functionName.</summary>
		public static GameObject Button(GameObject parent, string name, GameObject target, string functionName)
		{
			GameObject go = Child(parent, name, typeof(UIButtonMessage));
			UIButtonMessage message = go.GetComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
			return go;
		}

		/// <summary>
		/// Fills each empty public field of the script with a child named after it: a GameObject field
		/// gets a child carrying a UILabel (the scenes' fields are mostly labels and panels), a
		/// component field a child carrying that component. Fields the scenes don't set ([HideInInspector]) stay empty.
		/// </summary>
		public static void Wire(Component script)
		{
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(script) as UnityEngine.Object != null || f.IsDefined(typeof(HideInInspector))) continue;
				if (f.FieldType == typeof(GameObject))
					f.SetValue(script, Child(script.gameObject, f.Name, typeof(UILabel)));
				else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
					f.SetValue(script, Child(script.gameObject, f.Name, f.FieldType).GetComponent(f.FieldType));
			}
		}

		/// <summary>What the screens show: the open message boxes' texts.</summary>
		public static string ShownMessageBoxes()
		{
			string text = string.Empty;
			foreach (UI_SystemMessgeBox box in UnityEngine.Object.FindObjectsOfType(typeof(UI_SystemMessgeBox)))
				text += "[box] " + box.label_Title.GetComponent<UILabel>().text + " " + box.label_description.GetComponent<UILabel>().text + "\n";
			return text;
		}
	}
}
