// Builders for the hall's screens and prefabs that the hall tests open (scenes and prefabs are not
// in the repository): each builds just the objects and fields the screen's script touches.
using System.IO;
using System.Linq;
using UnityEngine;
using static Host.Scenes;

public static class HallScreens
{
	/// <summary>Saves the game settings (GameSetting.ini) so the hall starts with or without the guide.</summary>
	public static void Settings(string dataFolder, bool guide, int step = 0)
	{
		File.WriteAllText(Path.Combine(dataFolder, "GameSetting.ini"),
			"{\"i_NewGuideStep\":" + step + ",\"f_SoundVolume\":0.5,\"f_MusicVolume\":0.5,\"i_ControlType\":1,\"b_NewPlayerMention\":" + (guide ? "true" : "false") + "}");
	}

	/// <summary>The prefabs the hall's entry opens: the mission bubble and the daily reward board with its confirm dialog.</summary>
	public static void EntryPrefabs()
	{
		GameObject bubble = Prefab("Prefabs/UI/Tips/BubbleTaskTips");
		Wire(bubble.AddComponent<UI_BublleTaskTips>());

		GameObject point = Prefab("Prefabs/Reword/RewordPoint");
		Child(point, "Label", typeof(UILabel));
		GameObject board = Prefab("Prefabs/UI/UI_TodayReword");
		Wire(board.AddComponent<TodayReword>());
		Button(board, "Button_Get", board, "CallBackGetTodayReword");
		Wire(Prefab("Prefabs/UI/UI_TodayRewordConfirm").AddComponent<UI_TodayRewordConfirm>());
	}

	/// <summary>
	/// The character model of the character bundle (a blank object there) with what the hall's
	/// characters use: its Animation, the body mesh, the prop box and the 12 equipment points.
	/// </summary>
	public static void PandaModel()
	{
		GameObject panda = Prefab("Models/An_Panda_Empty_01");
		panda.AddComponent<Animation>();
		Child(panda, "Ca_Panda_Body_01", typeof(MeshRenderer));
		GameTest.PathUnder(panda, "Bip01/Bip01 Prop1/objBox01");
		foreach (string point in GameTest.PandaEquipPoints)
			GameTest.PathUnder(panda, point);
		AssetLoadManager.GetThis().hash_SceneResources["An_Panda_Empty_01"] = panda;

		// The head that ShopUI.AttachHead puts on the body: its skin (no bones) and the face morph.
		GameObject head = Prefab("Models/An_Panda_Head");
		Child(head, "Bones");
		SkinnedMeshRenderer skin = Child(head, "Skin", typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
		skin.sharedMesh = new Mesh();
		head.AddComponent<GetHeadMeshRender>().skr = skin;
		head.AddComponent<MegaMorph>();
		head.AddComponent<MegaModifyObject>();
		AssetLoadManager.GetThis().hash_SceneResources["An_Panda_Head"] = head;
	}

	/// <summary>
	/// The hall's character ring: the main camera (RotationCameraTest) looking at four characters
	/// (HallPlayerSelect with a collider and the name/LabelName, name/PropName labels).
	/// </summary>
	public static HallPlayerSelect[] CharacterRing()
	{
		PandaModel();
		GameObject ring = new GameObject("Players");
		HallPlayerSelect[] players = new HallPlayerSelect[4];
		Vector3[] at = { new Vector3(3, 0, 0), new Vector3(0, 0, 3), new Vector3(-3, 0, 0), new Vector3(0, 0, -3) };
		for (int i = 0; i < 4; i++)
		{
			GameObject go = Child(ring, "Player" + i, typeof(BoxCollider));
			go.transform.localPosition = at[i];
			Child(Child(go, "name"), "LabelName", typeof(UILabel));
			Child(go.transform.Find("name").gameObject, "PropName", typeof(UILabel));
			go.SetActive(false);
			players[i] = go.AddComponent<HallPlayerSelect>();
			players[i].m_PlayerAniClip = new AnimationClip();
			players[i].vec_LocalScale = Vector3.one;
			go.SetActive(true);
		}
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 2, -5);
		camera.AddComponent<Camera>();
		camera.AddComponent<RotationCameraTest>().m_Target = ring.transform;
		return players;
	}

	/// <summary>Puts a button's click (UIButtonMessage) on an existing object.</summary>
	static void ButtonOn(GameObject go, GameObject target, string functionName)
	{
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
	}

	static GameObject Tab(GameObject tabs, string name, GameObject receiver, bool on)
	{
		UICheckbox box = Child(tabs, name, typeof(UICheckbox)).GetComponent<UICheckbox>();
		box.radioButtonRoot = tabs.transform;
		box.eventReceiver = receiver;
		box.startsChecked = on;
		return box.gameObject;
	}

	/// <summary>
	/// The mission screen (UI_Hall_Mission: tabs tutorial/chapter/achievement, the list panel, the
	/// chapter begin/finish panels and their buttons), its mission row and the tutorial row with
	/// three lessons: Level_91, Level_92 and Level_95.
	/// </summary>
	public static void MissionScreen()
	{
		GameObject screen = Prefab("Prefabs/UI/UI_Hall_Mission");
		HallMissionManager missions = screen.AddComponent<HallMissionManager>();
		missions.Panel_MissionList = Child(screen, "Panel_MissionList", typeof(UIDraggablePanel));
		missions.Panel_MissionList.GetComponent<UIDraggablePanel>().verticalScrollBar = Child(screen, "ScrollBar", typeof(UIScrollBar)).GetComponent<UIScrollBar>();
		GameObject tabs = Child(screen, "Tabs");
		missions.TechMission = Tab(tabs, "TechMission", screen, false);
		missions.DailyMission = Tab(tabs, "DailyMission", screen, true);
		missions.Achievement = Tab(tabs, "Achievement", screen, false);
		missions.s_LevelName = new[] { "Lesson 1", "Lesson 2", "Lesson 3" };
		missions.s_Item1 = new[] { "Move", "Tilt", "Stack" };
		missions.s_Level = new[] { "Level_91", "Level_92", "Level_95" };
		missions.s_SpriteName = new[] { "Icon1", "Icon2", "Icon3" };
		Child(Child(screen, "Camera"), "Anchor");
		Wire(missions);
		Button(screen, "Button_OpenChapter", screen, "OpenChapter");
		Button(screen, "Button_GetChapterReward", screen, "FinishChapterGetReward");
		Button(screen, "Button_Return", screen, "ButtonReturn");

		GameObject row = Prefab("Prefabs/UI/UI_MissionItem");
		MissionItem item = row.AddComponent<MissionItem>();
		Wire(item);
		ButtonOn(item.button_MissionRecieve, row, "MissionRecieve");
		ButtonOn(item.m_MissionGo, row, "ButtonDown");
		ButtonOn(item.m_MissionGet, row, "ButtonDown");

		GameObject lesson = Prefab("Prefabs/UI/Item_TeachingMode");
		Wire(lesson.AddComponent<Item_TeachingMode>());
		Button(lesson, "Button_Begin", lesson, "GameBegin");
	}

	/// <summary>
	/// The leaderboard (UI_Hall_Leaderboard: three ranking tabs, the title and the row grid), its row
	/// (LeaderBoardItem with its add-friend button) and the friend menu a row's add-friend opens.
	/// </summary>
	public static void LeaderboardScreen()
	{
		GameObject screen = Prefab("Prefabs/UI/UI_Hall_Leaderboard");
		UI_LeaderBoard board = screen.AddComponent<UI_LeaderBoard>();
		GameObject tabs = Child(screen, "Tabs");
		board.checkboxGO = new[] { Tab(tabs, "Tab0", screen, true), Tab(tabs, "Tab1", screen, false), Tab(tabs, "Tab2", screen, false) };
		board.gridGO = Child(screen, "Grid", typeof(UIPanel));
		Wire(board);
		Button(screen, "Button_Return", screen, "CallBackButtonReturn");

		GameObject row = Prefab("Prefabs/UI/UI_leaderboardItem");
		LeaderBoardItem item = row.AddComponent<LeaderBoardItem>();
		Wire(item);
		ButtonOn(item.addFriendButton, row, "CallBackAddFriend");

		GameObject menu = Prefab("Prefabs/Talking/friendInfoUI2");
		Wire(menu.AddComponent<FriendInfoManager>());
		Button(menu, "Button_AddFriend", menu, "CallBackAddFriend");
	}

	/// <summary>
	/// The challenge dialog (UI_Challenge: three challenge rows with their checkboxes, the confirm
	/// button) and the star manager holding every star event (base 5, delta 2, info "%A…%X次").
	/// </summary>
	public static void ChallengeScreen()
	{
		GameObject screen = Prefab("Prefabs/UI/UI_Challenge");
		UI_Challenge challenge = screen.AddComponent<UI_Challenge>();
		GameObject rows = Child(screen, "Rows");
		challenge.checkboxGO = new UICheckbox[3];
		challenge.labelChallenge = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject row = Tab(rows, "Row" + i, screen, i == 0);
			row.GetComponent<UICheckbox>().functionName = "OnCheckBoxActivate";
			challenge.checkboxGO[i] = row.GetComponent<UICheckbox>();
			challenge.labelChallenge[i] = Child(row, "Label", typeof(UILabel)).GetComponent<UILabel>();
		}
		challenge.buttonMessage = Button(screen, "Button_OK", screen, string.Empty).GetComponent<UIButtonMessage>();
		Wire(challenge);

		GameObject stars = Prefab("Prefabs/UI/StarLevelManager");
		StarLevelManager manager = stars.AddComponent<StarLevelManager>();
		Wire(manager);
		manager.starLevelInfo = System.Enum.GetValues(typeof(enum_StarLevelEvents)).Cast<enum_StarLevelEvents>().Select(e => new Cls_StarLevelInfo
			{ starLevelEvents = e, i_baseValue = 5, i_deltaValue = 2, str_ChallengeInfo = "%A" + e.ToString().Replace("星级事件_", "") + "%X次" }).ToArray();
	}

	/// <summary>The hall guide's panels the tests look at: a full-screen tap (UI_HallNewGuide.DestoryThisPanel) each.</summary>
	public static void GuidePanels()
	{
		foreach (string name in new[] { "Panel_NewGuideStep0", "Panel_NewGuideStep1", "Panel_NewGuideStep_MissionButton", "Panel_ShowPlayerGetDieDieLeReward" })
		{
			GameObject panel = Prefab("Prefabs/UI/NewGuide/" + name);
			panel.AddComponent<UI_HallNewGuide>();
			Button(panel, "Tap", panel, "DestoryThisPanel");
		}
	}
}
