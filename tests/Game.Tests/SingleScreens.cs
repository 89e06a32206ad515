// Builders for the single-player tests: the game's scenes and prefabs are not in this repository, so
// these build the level select (UI_Hall_GameBegin and its items, UI_Challenge), the SinglePlay scene
// (SingleModeManager, the main camera, the HUD), the player and panda model, the foods, the finish
// screens and the level's own objects, from the fields the scripts read. Art stays blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;

static class SingleScreens
{
	/// <summary>
	/// Prefabs made here are registered under the "Test/" path, apart from the Resources paths the
	/// scripts load directly. The name given is kept, so the tables in ModeObjects and
	/// FillSceneResources can key on it.
	/// </summary>
	public static GameObject Hidden(string name) { return Scenes.Prefab("Test/" + name); }

	/// <summary>
	/// Builds n children named name0 … name(n-1), each carrying the given component types, and
	/// returns them in index order. Fields that pick an element by position (m_Timer[2],
	/// sprite_stars[0], the three reward labels) rely on that order. For example, Children(p,
	/// "Star", 3, …) yields Star0, Star1 and Star2.
	/// </summary>
	static GameObject[] Children(GameObject parent, string name, int n, params Type[] types)
	{
		return Enumerable.Range(0, n).Select(i => Scenes.Child(parent, name + i, types)).ToArray();
	}

	// ---------------------------------------------------------------- hall: level select

	public static void RegisterLevelSelect()
	{
		// The level select screen. The test helper LevelItem looks for an object named
		// "UI_Hall_GameBegin" to decide whether this screen is already open.
		GameObject p = Scenes.Prefab("Prefabs/UI/UI_Hall_GameBegin");
		HallGameBeginManger m = p.AddComponent<HallGameBeginManger>();
		// Ten levels with display names Mode1 … Mode10. A level's name is the one that appears in
		// the unlock question, e.g. "…解锁Mode7模式?".
		m.m_levelName = Enumerable.Range(1, 10).Select(i => "Mode" + i).ToArray();
		// The unlock price is the level number times 100. Level 7 is 7 × 100 = 700 gold, which is
		// the figure LevelSelectLocksFromProfileAndUnlockWithGold expects in the yes/no box.
		m.i_UnlockMoney = Enumerable.Range(1, 10).Select(i => i * 100).ToArray();
		// The single and multi lists are each given a UIPanel and a UIDraggablePanel, and each tab
		// button gets a UICheckbox.
		m.m_SingleMode = Scenes.Child(p, "SingleMode", typeof(UIPanel), typeof(UIDraggablePanel));
		m.m_MutiMode = Scenes.Child(p, "MutiMode", typeof(UIPanel), typeof(UIDraggablePanel));
		m.m_SingleModeButton = Scenes.Child(p, "SingleModeButton", typeof(UICheckbox));
		m.m_MutiModeButton = Scenes.Child(p, "MutiModeButton", typeof(UICheckbox));
		// Five multi-level lock overlays, with no extra components.
		m.go_MutiLevelItemLockers = Children(p, "Locker", 5);
		// Wire is called only after every field above is assigned.
		Scenes.Wire(m);

		// The template for one row of the level list. Each test finds the row for a level through
		// HallSingleLevelItem.i_Level.
		GameObject item = Scenes.Prefab("Prefabs/UI/UI_Hall_SingelLevelItem");
		HallSingleLevelItem h = item.AddComponent<HallSingleLevelItem>();
		// An item counts as locked while m_Lock is non-null (see Locked in the tests), so m_Lock
		// has to exist on the template.
		h.m_bg = Scenes.Child(item, "m_bg", typeof(UISprite));
		h.m_label_levelName = Scenes.Child(item, "Name", typeof(UILabel)).GetComponent<UILabel>();
		h.m_Label = Scenes.Child(item, "Label");
		h.m_Lock = Scenes.Child(item, "Lock");
		// The "Button" child is the one ClickLevel sends OnClick to. Its target is the item
		// itself, calling LoadLevel.
		Scenes.Button(item, "Button", item, "LoadLevel");

		GameObject ch = Scenes.Prefab("Prefabs/UI/UI_Challenge");
		UI_Challenge c = ch.AddComponent<UI_Challenge>();
		// Three challenge checkboxes and three labels, built with Children and then narrowed to
		// their components.
		c.checkboxGO = Children(ch, "Check", 3, typeof(UICheckbox)).Select(g => g.GetComponent<UICheckbox>()).ToArray();
		c.labelChallenge = Children(ch, "Challenge", 3, typeof(UILabel)).Select(g => g.GetComponent<UILabel>()).ToArray();
		// The test TimedLevelEntersOnlyWhileRunsLeftToday clicks Button_Go here to start the level
		// from the challenge screen.
		c.buttonMessage = Scenes.Button(ch, "Button_Go", ch, "CallBackLoadSingleLevel").GetComponent<UIButtonMessage>();
		Scenes.Wire(c);
		// The star HUD is registered again in RegisterLevelPrefabs. The test constructor calls
		// both registration methods.
		RegisterStarHud();
	}

	/// <summary>The star HUD prefab with one rating row per event: combos (连续) within 3 s, the others counted.</summary>
	public static void RegisterStarHud()
	{
		GameObject p = Scenes.Prefab("Prefabs/UI/StarLevelManager");
		StarLevelManager s = p.AddComponent<StarLevelManager>();
		// One rating row for every value of enum_StarLevelEvents. An event whose name contains
		// "连续" becomes a continuous-event type with a 3 s window; every other event becomes a
		// cumulative-total type. All rows share the same numbers: base value 2, step 2, base score
		// 60 and score step 10. Each challenge text is the event name wrapped in "%A" and "%X".
		s.starLevelInfo = Enum.GetValues(typeof(enum_StarLevelEvents)).Cast<enum_StarLevelEvents>().Select(e => new Cls_StarLevelInfo
		{
			starLevelEvents = e, starLevelName = enum_StarName.空,
			starLevelType = e.ToString().Contains("连续") ? enum_StarLevelType.星级评定类型_连续事件 : enum_StarLevelType.星级评定类型_累计总数,
			f_deltaCountTime = 3, i_baseValue = 2, i_deltaValue = 2, i_baseScore = 60, i_deltaScore = 10,
			str_ChallengeInfo = "%A" + e + "%X",
		}).ToArray();
		// Three star sprites and three frames.
		s.sprite_stars = Children(p, "Star", 3, typeof(UISprite)).Select(g => g.GetComponent<UISprite>()).ToArray();
		// Every star starts hidden. The star HUD test asserts that sprite_stars[0] is still
		// inactive after a single coin.
		foreach (UISprite sprite in s.sprite_stars) sprite.gameObject.SetActive(false);
		s.sprite_starsFrame = Children(p, "Frame", 3, typeof(UISprite)).Select(g => g.GetComponent<UISprite>()).ToArray();
		// The four combo fields share one shape: a scaled animation object with an Animation. They
		// are therefore set by name through reflection on StarLevelManager's public fields.
		foreach (string combo in new[] { "go_HumberCombo", "go_CoinCombo", "go_HitCombo", "go_BoxCombo" })
			typeof(StarLevelManager).GetField(combo).SetValue(s, Scenes.Child(p, combo, typeof(cls_ScaleByAnimLine), typeof(Animation)));
		// The mention animation and its UIPanel sit on the same object, and its panel field is
		// pointed at that UIPanel.
		s.go_messageAnim = Scenes.Child(p, "go_messageAnim", typeof(UIPanel), typeof(UI_StarLevelMentionAnim));
		s.go_messageAnim.GetComponent<UI_StarLevelMentionAnim>().panel = s.go_messageAnim.GetComponent<UIPanel>();
		// An empty move path.
		s.ts_StarMovePath = new Transform[0];
		Scenes.Wire(s);
		// The star effect and the two text and sprite prefabs are only loaded by the scripts. They
		// carry just the components read from them.
		GameObject star = Scenes.Prefab("Prefabs/UI/UI_starEffect1");
		star.AddComponent<cls_MoveAnim>();
		Scenes.Child(Scenes.Prefab("Prefabs/UI/StarLevelText"), "Label", typeof(UILabel));
		Scenes.Child(Scenes.Prefab("Prefabs/UI/StarLevelSprite"), "Sprite", typeof(UISprite));
	}

	// ---------------------------------------------------------------- the SinglePlay scene

	/// <summary>The player prefab, the panda model and head, foods, the finish screens; then the level's objects.</summary>
	public static GameObject RegisterLevelPrefabs()
	{
		// The player is a Test/ prefab tagged "Player". It has a Rigidbody, a BoxCollider (the
		// tests pass its collider to OnTriggerEnter), and the animation and controller scripts.
		GameObject player = Hidden("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>();
		player.AddComponent<cls_Animation>();
		player.AddComponent<MorGamePlaying>();
		SinglePlayerController c = player.AddComponent<SinglePlayerController>();
		// Two separate audio sources: one general, one for dropped food.
		c.as_Audio = Scenes.Child(player, "as_Audio", typeof(AudioSource)).GetComponent<AudioSource>();
		c.as_DropFood = Scenes.Child(player, "as_DropFood", typeof(AudioSource)).GetComponent<AudioSource>();

		// Eleven food prefabs with ids 134 to 144, matching the foodIDs 134 + i (i from 0 to 10)
		// that ModeObjects gives the burgers. Each food gets an empty "Mesh" child.
		for (int id = 134; id <= 144; id++)
		{
			GameObject food = Scenes.Prefab("Prefabs/Food/Sp_Food_Hamburg_" + id);
			food.AddComponent<cls_Food>();
			Scenes.Child(food, "Mesh");
		}
		// The star HUD, finish screens, options and tutorial are registered here because the
		// SinglePlay scene can open any of them during a level.
		RegisterStarHud();
		RegisterFinish();
		RegisterOptions();
		RegisterGuide();
		return player;
	}

	/// <summary>The options panel opened from the level's setting button.</summary>
	static void RegisterOptions()
	{
		// The options panel loaded as Prefabs/Panel_Option. The tests find it in the scene under
		// the name "UI_Option".
		GameObject p = Scenes.Prefab("Prefabs/Panel_Option");
		NetWorkOptionController o = p.AddComponent<NetWorkOptionController>();
		o.m_slider_effect = Scenes.Child(p, "m_slider_effect", typeof(UISlider));
		o.m_slider_music = Scenes.Child(p, "m_slider_music", typeof(UISlider));
		// Four control-mode checkboxes and two language checkboxes.
		o.m_ControlCheck = Children(p, "Control", 4, typeof(UICheckbox));
		o.m_isShowNewPlayerMention = Children(p, "Language", 2, typeof(UICheckbox));
		Scenes.Wire(o);
		Scenes.Button(p, "Button_Help", p, "GameHelp");
		Scenes.Button(p, "Button_Exit", p, "CallBackExistGame");
		// The confirm button lives on panal2, which is read only after Wire. Its click still goes
		// to the panel root.
		Scenes.Button(o.panal2, "Button_Confirm", p, "OnCallBackConfirm");
		// panal2 starts hidden. OptionsPauseTheLevelAndLeavingSavesSettings clicks Exit before it
		// clicks panal2's Confirm.
		o.panal2.SetActive(false);
	}

	/// <summary>The tutorial overlay: its three text panels each close with a button.</summary>
	static void RegisterGuide()
	{
		GameObject p = Scenes.Prefab("Prefabs/UI/UI_NewGuide");
		UI_NewGuide g = p.AddComponent<UI_NewGuide>();
		g.go_Hand05 = Scenes.Child(p, "go_Hand05", typeof(Animation));
		// The hand's Animation gets a named clip.
		g.go_Hand05.GetComponent<Animation>().clip = new AnimationClip { name = "Hand" };
		Scenes.Wire(g);
		// Each of the three guide text panels closes through its own callback. The Walk helper in
		// the tests clicks Button_Close on the first and third panels.
		Scenes.Button(g.go_GuideContent, "Button_Close", p, "CloseGuideText");
		Scenes.Button(g.go_GuideContent2, "Button_Close", p, "CloseGuideText2");
		Scenes.Button(g.go_GuideContent3, "Button_Close", p, "CloseGuideText3");
	}

	static void RegisterFinish()
	{
		// The finish screen. Result details and the treasure part are two hidden sub-panels, each
		// built with its controller underneath.
		GameObject p = Scenes.Prefab("Prefabs/UI/UI_SingleGameFinish");
		UI_SingleGameFinish f = p.AddComponent<UI_SingleGameFinish>();
		f.label_Rewards = Children(p, "Reward", 3, typeof(UILabel)).Select(g => g.GetComponent<UILabel>()).ToArray();
		f.panel_CommonUINew = Scenes.Child(p, "panel_CommonUINew");
		// The result info is nested inside panel_CommonUINew. Its own fields are filled by the
		// second Wire call below.
		f.m_GameResultInfo = Scenes.Child(f.panel_CommonUINew, "m_GameResultInfo", typeof(UI_GameResultPlayerInfo)).GetComponent<UI_GameResultPlayerInfo>();
		f.panel_CommonUINew.SetActive(false);
		f.panel_TreasurePart = Scenes.Child(p, "panel_TreasurePart");
		f.m_TreasureController = Scenes.Child(f.panel_TreasurePart, "m_TreasureController", typeof(UI_SingleGameFinish_Tresure)).GetComponent<UI_SingleGameFinish_Tresure>();
		f.panel_TreasurePart.SetActive(false);
		// The screen's controller is wired first, then the nested result info.
		Scenes.Wire(f);
		Scenes.Wire(f.m_GameResultInfo);
		// The back button, reward list and level-up marker start hidden.
		// WinSendsResultAndFinishScreenShowsIt asserts that go_LevelUp is active afterwards.
		f.go_GoBack.SetActive(false);
		f.panel_RewardList.SetActive(false);
		f.m_GameResultInfo.go_LevelUp.SetActive(false);
		Scenes.Button(p, "Button_Back", p, "ExitToHall");
		UI_SingleGameFinish_Tresure t = f.m_TreasureController;
		t.go_TreasureGroup = Scenes.Child(t.gameObject, "go_TreasureGroup");
		// Three treasure slots in Normal, Good, Legend order. Each slot holds a count label and a
		// chest of the matching type.
		UILabel[] labels = new UILabel[3];
		string[] names = { "Pr_Treasure_Normal", "Pr_Treasure_Good", "Pr_Treasure_Legend" };
		for (int i = 0; i < 3; i++)
		{
			// Each slot is the parent of its count label. The carousel test reads a slot's scale
			// through label.transform.parent, so the label must stay a direct child of the slot.
			GameObject slot = Scenes.Child(t.go_TreasureGroup, names[i] + "Slot");
			labels[i] = Scenes.Child(slot, "Count", typeof(UILabel)).GetComponent<UILabel>();
			GameObject chest = Scenes.Child(slot, names[i], typeof(Animation));
			Treasure tr = chest.AddComponent<Treasure>();
			// The position in the names array becomes the chest type: 0 is Normal, 1 is Good, 2 is
			// Legend.
			tr.m_Type = (Treasure.TreasureType)i;
			tr.cur_Animation = chest.GetComponent<Animation>();
			tr.go_Particle = Scenes.Child(chest, "Particle");
		}
		t.label_NorNum = labels[0];
		t.label_GoodNum = labels[1];
		t.label_LegendNum = labels[2];
		Scenes.Wire(t);
		// Open, Left and Right sit on the screen root but call into the treasure controller's
		// object.
		Scenes.Button(p, "Button_Open", t.gameObject, "OpenTreasure");
		Scenes.Button(p, "Button_Left", t.gameObject, "ShowLeft");
		Scenes.Button(p, "Button_Right", t.gameObject, "ShowRight");
		// An empty spot named for the system message box.
		Scenes.Child(p, "UI_SystemMessgeBoxSpot");
	}

	/// <summary>The panda body with the bones and equipment points the scripts look up, and its head.</summary>
	static GameObject PandaModel()
	{
		// The panda body. The equipment points in GameTest.PandaEquipPoints are built as nested
		// paths under it, next to the Bip01 / Bip01 Prop1 / objBox01 chain.
		GameObject body = Hidden("An_Panda_Empty_01");
		body.AddComponent<Animation>();
		Scenes.Child(body, "Ca_Panda_Body_01", typeof(SkinnedMeshRenderer));
		Scenes.Child(Scenes.Child(Scenes.Child(body, "Bip01"), "Bip01 Prop1"), "objBox01", typeof(MeshRenderer));
		foreach (string path in GameTest.PandaEquipPoints)
			GameTest.PathUnder(body, path);
		return body;
	}

	static GameObject PandaHead()
	{
		// The head's skinned mesh gets an empty bone array and a new Mesh, so the renderer has a
		// mesh object to read. GetHeadMeshRender receives that renderer.
		GameObject head = Hidden("An_Panda_Head");
		GameObject mesh = Scenes.Child(head, "Mesh", typeof(SkinnedMeshRenderer));
		SkinnedMeshRenderer skin = mesh.GetComponent<SkinnedMeshRenderer>();
		skin.bones = new Transform[0];
		skin.sharedMesh = new Mesh();
		head.AddComponent<GetHeadMeshRender>().skr = skin;
		return head;
	}

	/// <summary>The modes' objects with behaviour: the fat panda, burgers, coins, chests, the barrels' zone.</summary>
	static void ModeObjects(System.Collections.Hashtable table)
	{
		// The fat panda is tagged "HandoutFoodPoint" and given a BoxCollider so the tests can
		// touch it.
		GameObject panda = Hidden("Pr_FatPanda");
		panda.tag = "HandoutFoodPoint";
		panda.AddComponent<Animation>();
		panda.AddComponent<BoxCollider>();
		panda.AddComponent<FatPandaController>();
		table["Pr_FatPanda"] = panda;
		// Eleven burgers, Pr_Hamburg_0 to Pr_Hamburg_10, keyed by their own name. Burger i has
		// foodID 134 + i; for example, Pr_Hamburg_3 has foodID 137.
		for (int i = 0; i <= 10; i++)
		{
			GameObject burger = Hidden("Pr_Hamburg_" + i);
			burger.AddComponent<SphereCollider>();
			burger.AddComponent<HambugryController>().foodID = 134 + i;
			table[burger.name] = burger;
		}
		GameObject coin = Hidden("Pr_Coin");
		coin.AddComponent<AudioSource>();
		// A coin's announcement is "金币+1". The prop alert test expects this text in
		// m_PropAlertText.
		coin.AddComponent<CoinController>().s_Annoucement = "金币+1";
		table["Pr_Coin"] = coin;
		string[] chests = { "Pr_Treasure_Normal", "Pr_Treasure_Good", "Pr_Treasure_Legend" };
		// Chest types follow the array order, as in RegisterFinish.
		for (int i = 0; i < 3; i++)
		{
			GameObject chest = Hidden(chests[i]);
			Treasure t = chest.AddComponent<Treasure>();
			t.m_Type = (Treasure.TreasureType)i;
			t.cur_Animation = chest.AddComponent<Animation>();
			t.go_Particle = Scenes.Child(chest, "Particle");
			table[chests[i]] = chest;
		}
		GameObject area = Hidden("Pr_OilBoxArea");
		area.AddComponent<BoxCollider>();
		area.AddComponent<OilBox_Area>();
		table["Pr_OilBoxArea"] = area;
		// The barrel has only a BoxCollider. PushOilBoxWinsWhenThreeBarrelsReachTheZone sends its
		// collider to the zone's OnTriggerEnter.
		GameObject barrel = Hidden("Tr_Underground_Barrel_Iron_02");
		barrel.AddComponent<BoxCollider>();
		table[barrel.name] = barrel;
		// Objects in the table that need no behaviour are left blank.
		foreach (string blank in new[] { "Pr_Wing", "Pr_Portal", "Pu_Arrow_03" }) table[blank] = Hidden(blank);
	}

	/// <summary>Fills the loaded-asset table with the panda and the level's objects (files' names without behaviour get blanks).</summary>
	public static void FillSceneResources(string level)
	{
		// The asset manager's table is filled directly, and s_Urls is set to an empty array.
		AssetLoadManager assets = AssetLoadManager.GetThis();
		assets.s_Urls = new string[0];
		assets.hash_SceneResources["An_Panda_Empty_01"] = PandaModel();
		assets.hash_SceneResources["An_Panda_Head"] = PandaHead();
		ModeObjects(assets.hash_SceneResources);
		string json = Path.Combine(Application.streamingAssetsPath, "JsonData");
		// Level_94 takes its layout from MultiPlay/Level_1_Lightmap.json. Every other level reads
		// SinglePlay/<level>_Lightmap.json.
		string layout = level == "Level_94" ? Path.Combine(json, "MultiPlay", "Level_1_Lightmap.json") : Path.Combine(json, "SinglePlay", level + "_Lightmap.json");
		// The layout file and the props file are read in turn. Any object path not already in the
		// table gets a blank prefab. Keys set above, such as Pr_FatPanda or the burgers, are kept,
		// and entries with a null path are skipped.
		foreach (string file in new[] { layout, Path.Combine(json, "SinglePlay", level + "_Props.json") })
			foreach (cls_SenceObjectInfo o in JsonFx.Json.JsonReader.Deserialize<cls_SenceObjectInfo[]>(File.ReadAllText(file)))
				if (o.path != null && !assets.hash_SceneResources.ContainsKey(o.path))
					assets.hash_SceneResources[o.path] = Hidden(o.path);
	}

	/// <summary>The SinglePlay scene: the main camera, the HUD (DemoUIManager) and SingleModeManager.</summary>
	public static void BuildSinglePlay(GameObject player)
	{
		// The main camera tagged "MainCamera", with the single-play camera scripts and a disabled
		// BlurEffect.
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraSinglePlay>();
		cam.AddComponent<cls_CameraSlider>();
		cam.AddComponent<BlurEffect>().enabled = false;

		GameObject ui = new GameObject("UI_SinglePlay");
		// The HUD object is kept inactive while DemoUIManager is added and its fields are set,
		// then activated after wiring.
		GameObject hud = Scenes.Child(ui, "DemoUIManager", typeof(AudioSource));
		hud.SetActive(false);
		DemoUIManager d = hud.AddComponent<DemoUIManager>();
		// Four countdown images. The start test reads m_Timer[2] as "3" and m_Timer[3] as "GO".
		d.m_Timer = Children(hud, "Timer", 4);
		d.m_StarArray = Children(hud, "StarArray", 3);
		// Three blank audio clips, one for each star.
		d.m_StaraudioClip = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		d.m_AnnouncementPanel3 = Scenes.Child(hud, "m_AnnouncementPanel3", typeof(UI_Show_Announcement3));
		d.go_RankingBeyond = Scenes.Child(hud, "go_RankingBeyond", typeof(Animation));
		Scenes.Wire(d);
		Scenes.Wire(d.m_AnnouncementPanel3.GetComponent<UI_Show_Announcement3>());
		// Button_Setting on the HUD calls ShowGameSettingList. The options test clicks it to pause
		// the level and clicks it again to resume.
		Scenes.Button(hud, "Button_Setting", hud, "ShowGameSettingList");
		hud.SetActive(true);

		// The joystick, like the HUD, is inactive while its controller and children are set up.
		GameObject stick = Scenes.Child(ui, "JoyStick", typeof(BoxCollider));
		stick.SetActive(false);
		JoyStickController j = stick.AddComponent<JoyStickController>();
		j.mstickBG = Scenes.Child(stick, "BG");
		j.mstickGO = Scenes.Child(stick, "Stick");
		stick.SetActive(true);

		GameObject go = new GameObject("SingleModeManager");
		// SingleModeManager is inactive while it receives the player, the HUD, a start delay of 1
		// and a Loading child, and is activated last.
		go.SetActive(false);
		SingleModeManager m = go.AddComponent<SingleModeManager>();
		m.player = player;
		m.UIController = hud;
		m.m_UI = d;
		m.f_DelayBeginGame = 1;
		m.loadingImg = Scenes.Child(go, "Loading");
		go.SetActive(true);
	}
}
