// The match job tests' shared builder: the PlayerRoom and MultiPlay scenes the game loads (the panda rig,
// player prefab, HUD, results screen and the bundle prefabs the tests place), a login as player 10001,
// the way into a match through the room (707, 704, 804), and small helpers to deliver server messages.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Host;
using JsonFx.Json;
using UnityEngine;
using Xunit;

public abstract class MatchTest : GameTest
{
	protected const int Me = 10001, Bear = 10002;
	protected LevelManager level;
	/// <summary>
	/// Counter that makes each marker from Sent unique within one test, so a wait never matches the
	/// marker of an earlier call.
	/// </summary>
	int markers;
	protected NetWorkPlayingUI ui;

	/// <summary>
	/// Sets up the patched profile reply and wraps the scene builder before any test body runs.
	/// Tests then build on this through OpenRoom, Enter or StartMatch.
	/// </summary>
	protected MatchTest()
	{
		// The profile as the server sends it, with a match-sized animal id (the game treats ids above 10000 as players).
		string profile = string.Join("\n", File.ReadAllLines(System.IO.Path.Combine(server.DataDir, "replies", "6_601.txt")).Where(l => !l.StartsWith("#")));
		// The replacement needs the exact text "animalId":1, in the reply file. If that text isn't
		// there, Replace changes nothing and the profile keeps its original id.
		server.SetReply("6", "601", profile.Replace("\"animalId\":1,", "\"animalId\":" + Me + ","));
		// The previous builder is kept so that every scene other than MultiPlay and PlayerRoom
		// still goes to it.
		Action<string> host = Engine.SceneBuilder;
		Engine.SceneBuilder = s => { if (s == "MultiPlay") BuildMatch(); else if (s == "PlayerRoom") BuildRoom(); else host(s); };
	}

	// ---------------------------------------------------------------- getting into a match

	protected static MSG_AnimalGameRole Role(int id, string account, string name, float x, int desk = 0)
	{
		// desk defaults to 0. Enter gives Bear desk 1 unless the caller passes a different
		// bearDesk.
		return new MSG_AnimalGameRole { animalId = id, account = account, name = name, x = x, deskStation = desk };
	}

	/// <summary>Logs in, opens the room of the level (707) and starts the game (704).</summary>
	protected void OpenRoom(string lv)
	{
		// The login comes first, so the 707 reply set next is answered in a logged-in session.
		LoginAsGuest();
		// The 707 reply names the level, desk "7", a tlp of 8 and an empty player list. The level
		// name is what the assertion below expects GlobalController to report.
		server.SetReply("7", "707", "{\"lv\":\"" + lv + "\",\"desk\":\"7\",\"tlp\":8,\"list\":[]}");
		Application.LoadLevel("PlayerRoom");
		// Runs frames until the room label reads desk 7, which shows the 707 reply has been
		// handled. If that doesn't happen within the limit, the test fails with the log.
		Assert.True(Engine.RunUntil(() => GameObject.Find("PlayerRoomManager/m_deskName").GetComponent<UILabel>().text == "房间号:7", 3), Log());
		Assert.Equal(lv, GlobalController.GetThis().GetLoadLevelName());
	}

	/// <summary>From the room: 704 loads MultiPlay, the level asks 804, the reply spawns me (at 0) and Bear (at 3), then the 3-2-1-go countdown.</summary>
	protected LevelManager Enter(string lv = "Level_1", int mode = 0, int bearDesk = 1)
	{
		OpenRoom(lv);
		StartMatch(mode, Role(Me, "guest", "Panda", 0), Role(Bear, "bear", "Bear", 3, bearDesk));
		// Runs 4.1 past the 804 spawn, so the countdown set up in the HUD's four CountDown rows
		// has finished by the time the test gets the level.
		Engine.Run(4.1f);
		return level;
	}

	protected void StartMatch(int mode, params MSG_AnimalGameRole[] roles)
	{
		// Clearing first means the wait below only counts an 804 request sent after this 704.
		server.ClearReceived();
		Deliver("7", "704", "{}");
		Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Action == "804"), 5), Log());
		// LevelManager only exists once MultiPlay has loaded, and the 804 request above comes from
		// that scene. That is why level and ui are read after the wait.
		level = LevelManager.GetThis();
		ui = level.m_PlayingUIComponent;
		// The 804 reply puts the given roles in the match with 180 time left and an empty pa list.
		// The list is passed empty rather than left null.
		Deliver("8", "804", new MSG_AnimalGameRoleList { mode = mode, timeLeft = 180, list = roles.ToList(), pa = new System.Collections.Generic.List<MSG_GamePropInstantiate>() });
		// One step lets the game handle the spawn before the caller looks at players.
		Engine.Step();
	}

	// ---------------------------------------------------------------- messages and players

	/// <summary>Pushes a server message and runs frames until the game has handled it.</summary>
	/// <summary>The client's queue of received messages, handled in FixedUpdate.</summary>
	protected static ArrayList Queue()
	{
		// Reads the private socketMessageAL field of the network singleton by reflection. A rename
		// of that field makes GetField return null and this line throw.
		return (ArrayList)typeof(cls_SmartFoxNetwork).GetField("socketMessageAL", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cls_SmartFoxNetwork.GetSmartFoxNetwork());
	}

	protected void Deliver(string module, string action, object msg)
	{
		ArrayList queue = Queue();
		// A string message is sent as it is, and any other object is serialized with JsonFx. For
		// example, Place passes raw JSON text, while PickUp passes an MSG_GetProp.
		server.Push(module, action, msg as string ?? JsonWriter.Serialize(msg));
		// Polls about 2000 times at 1 ms for the message to reach the client queue. Then it steps
		// frames until FixedUpdate has emptied the queue. If nothing arrives in that time, no
		// frame is stepped at all.
		for (int i = 0; i < 2000 && queue.Count == 0; i++) Thread.Sleep(1);
		while (queue.Count > 0) Engine.Step();
	}
	protected void Deliver8(string action, object msg) { Deliver("8", action, msg); }

	/// <summary>
	/// Looks a player up in the current match, so it needs level to be set by StartMatch first.
	/// </summary>
	protected PlayerController3 P(int id) { return level.GetPlayerControllerByID(id); }

	/// <summary>The arguments of each request of that action the server got (joined by ','), once a marker sent after them has arrived.</summary>
	protected string[] Sent(string action)
	{
		// The marker goes out after the requests under test, and the server's wait for it is what
		// shows those earlier requests have arrived. The second call in a test sends "marker2",
		// and so on.
		string marker = "marker" + (++markers);
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessage("F", "R", new ArrayList { "0", marker }, "str");
		Assert.True(server.WaitFor("0", marker, 3000));
		// Reads Received under a lock on the list itself. Each matching request becomes one string
		// of its arguments joined by commas.
		lock (server.Received) return server.Received.Where(r => r.Action == action).Select(r => string.Join(",", r.Args)).ToArray();
	}

	protected static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

	/// <summary>The buff icons on the HUD (their sprite names).</summary>
	protected string[] Icons()
	{
		// One sprite name for each UI_BufferGrid under the buff grid, in the order
		// GetComponentsInChildren returns them.
		return ui.m_BuffGrid.GetComponentsInChildren<UI_BufferGrid>().Select(g => g.go_EffectBg.GetComponent<UISprite>().spriteName).ToArray();
	}

	/// <summary>
	/// Calls OnTriggerEnter directly with the other object's collider, so no physics step or
	/// overlap is needed.
	/// </summary>
	protected static void Touch(GameObject thing, Component other) { thing.SendMessage("OnTriggerEnter", other.collider); }

	/// <summary>808: the server places a prop; returns the placed object.</summary>
	protected GameObject Place(int id, int idx, float x = 0, float z = 0)
	{
		// idx is the key the game files the placed prop under in hash_PropsList, and it is read
		// straight back from there.
		Deliver8("808", "{\"list\":[{\"id\":" + id + ",\"x\":" + x + ",\"y\":0,\"z\":" + z + ",\"idx\":" + idx + "}]}");
		return (GameObject)level.hash_PropsList[idx];
	}

	/// <summary>I walk into the prop (812 sent) and the server's 812 echo gives it to the player.</summary>
	protected void PickUp(GameObject prop, int idx, int player = Me)
	{
		// Only the local player's walk-in is simulated. For any other player, the 812 echo alone
		// hands the prop over.
		if (player == Me) Touch(prop, P(Me));
		Deliver8("812", new MSG_GetProp { id = player, idx = idx });
	}

	// ---------------------------------------------------------------- prefabs

	/// <summary>A prefab of the loaded bundles (AssetLoadManager's table), with the given components.</summary>
	protected static GameObject Bundle(string name, params Type[] components)
	{
		// Each bundle object is registered twice: with Engine under "bundle/" plus its name, and
		// in AssetLoadManager's table under the bare name. Building it again with the same name
		// replaces the table entry.
		GameObject go = new GameObject(name);
		Engine.RegisterAsset("bundle/" + name, go);
		foreach (Type t in components) go.AddComponent(t);
		AssetLoadManager.GetThis().hash_SceneResources[name] = go;
		return go;
	}

	static GameObject Path(GameObject root, string path, params Type[] components)
	{
		// PathUnder resolves a slash-separated path under root, for example "Bip01/Bip01
		// Prop1/objBox01" in BuildRig. The given components are then added to the last object on
		// that path.
		GameObject go = GameTest.PathUnder(root, path);
		foreach (Type c in components) go.AddComponent(c);
		return go;
	}

	static GameObject[] Row(GameObject parent, string name, int n, params Type[] types)
	{
		// Makes n children named with a running index from 0. For example, Row(hud, "Rank", 8)
		// gives Rank0 to Rank7.
		return Enumerable.Range(0, n).Select(i => Scenes.Child(parent, name + i, types)).ToArray();
	}

	static void BuildRig()
	{
		// The panda rig and both head bundles are built together, each with the renderer on the
		// path where that model has it.
		GameObject rig = Bundle("An_Panda_Empty_01", typeof(Animation));
		Path(rig, "Ca_Panda_Body_01", typeof(SkinnedMeshRenderer));
		Path(rig, "yanzhu03_Ca_Mario_01", typeof(MeshRenderer));
		Path(rig, "Ca_Mario_01_yanzhu02", typeof(MeshRenderer));
		Path(rig, "Bip01/Bip01 Prop1/objBox01", typeof(MeshRenderer));
		foreach (string p in GameTest.PandaEquipPoints)
			Path(rig, p);
		foreach (string name in new[] { "An_Panda_Head", "An_Panda_Head2" })
		{
			GameObject head = Bundle(name, typeof(MeshRenderer));
			SkinnedMeshRenderer skin = Scenes.Child(head, "Head", typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
			// Each head's skinned renderer gets an empty Mesh and is handed to GetHeadMeshRender
			// through skr.
			skin.sharedMesh = new Mesh();
			head.AddComponent<GetHeadMeshRender>().skr = skin;
		}
	}

	static GameObject Food(string path)
	{
		// Each food prefab gets a cls_Food and a Mesh child with a MeshRenderer.
		GameObject food = Scenes.Prefab(path);
		food.AddComponent<cls_Food>();
		Scenes.Child(food, "Mesh", typeof(MeshRenderer));
		return food;
	}

	/// <summary>
	/// The player prefab LevelManager is given, tagged Player, with name and chat labels, audio,
	/// three food prefabs and a child trigger.
	/// </summary>
	static GameObject BuildPlayerPrefab()
	{
		GameObject p = Scenes.Prefab("Test/MatchPlayer");
		p.tag = "Player";
		p.AddComponent<SphereCollider>();
		p.AddComponent<MorGamePlaying>();
		p.AddComponent<PlayerResource>();
		PlayerController3 pc = p.AddComponent<PlayerController3>();
		pc.m_NameLabelGO = Scenes.Child(p, "LabelName", typeof(UILabel), typeof(cls_ShowNameLabel));
		pc.m_ChatLabel = Scenes.Child(p, "ChatLabel", typeof(UILabel)).GetComponent<UILabel>();
		pc.as_Audio = Scenes.Child(p, "Audio", typeof(AudioSource)).GetComponent<AudioSource>();
		pc.as_DropFood = Scenes.Child(p, "DropAudio", typeof(AudioSource)).GetComponent<AudioSource>();
		pc.m_Food = Food("Test/Food");
		pc.m_FoodRed = Food("Test/FoodRed");
		pc.m_FoodBlue = Food("Test/FoodBlue");
		GameObject trigger = Scenes.Child(p, "TriggerCollider", typeof(SphereCollider), typeof(AudioSource));
		// The child trigger's SphereCollider starts disabled. Its PlayerTrigger points back at the
		// PlayerController3 and uses the child's own AudioSource for crashes.
		trigger.GetComponent<SphereCollider>().enabled = false;
		PlayerTrigger pt = trigger.AddComponent<PlayerTrigger>();
		pt.player = pc;
		pt.as_PlayerCrash = trigger.GetComponent<AudioSource>();
		return p;
	}

	static void BuildUiPrefabs()
	{
		GameObject grid = Scenes.Prefab("Prefabs/UI/UI_BufferGrid");
		UI_BufferGrid g = grid.AddComponent<UI_BufferGrid>();
		g.go_Effect = Scenes.Child(grid, "Effect", typeof(UIFilledSprite));
		g.go_Label = Scenes.Child(grid, "Label", typeof(UILabel));
		g.go_EffectBg = Scenes.Child(grid, "Bg", typeof(UISprite));

		GameObject star = Scenes.Prefab("Prefabs/UI/StarLevelManager");
		StarLevelManager s = star.AddComponent<StarLevelManager>();
		// Frame updates are turned off for the star manager.
		s.isUpdateframe = false;
		// One star-level info for every value of enum_StarLevelEvents, all of the cumulative type
		// with base 1000 and step 1.
		s.starLevelInfo = Enum.GetValues(typeof(enum_StarLevelEvents)).Cast<enum_StarLevelEvents>()
			.Select(e => new Cls_StarLevelInfo { starLevelEvents = e, starLevelType = enum_StarLevelType.星级评定类型_累计总数, i_baseValue = 1000, i_deltaValue = 1 }).ToArray();
		Scenes.Wire(s);

		GameObject finish = Scenes.Prefab("Prefabs/UI/UI_MultiGameFinish");
		UI_MultiGameFinish f = finish.AddComponent<UI_MultiGameFinish>();
		// Three rank rows, then eight football rows and eight steal rows. Each row gets a Label
		// child just below.
		f.go_PlayerIntegralRankModel = Row(finish, "Rank", 3);
		f.go_PlayerFootballModel = Row(finish, "Football", 8);
		f.go_PlayerStealFoodModel = Row(finish, "Steal", 8);
		foreach (GameObject m in f.go_PlayerIntegralRankModel.Concat(f.go_PlayerFootballModel).Concat(f.go_PlayerStealFoodModel))
			Scenes.Child(m, "Label", typeof(UILabel));
		f.multiPlayerRoot1 = Scenes.Child(finish, "Root1");
		f.multiPlayerRoot2 = Scenes.Child(finish, "Root2");
		// Both player roots get children named "1" to "8".
		for (int i = 1; i <= 8; i++) { Scenes.Child(f.multiPlayerRoot1, i.ToString()); Scenes.Child(f.multiPlayerRoot2, i.ToString()); }
		f.winIcon = Scenes.Child(finish, "winIcon", typeof(UISprite));
		f.loseIcon = Scenes.Child(finish, "loseIcon", typeof(UISprite));
		Scenes.Wire(f);

		foreach (string item in new[] { "Prefabs/UI/UI_ResultMultyItem", "Prefabs/UI/UI_ResultTeamItem" })
			Scenes.Wire(Scenes.Prefab(item).AddComponent<UI_GameResultPlayerInfo>());

		Scenes.Wire(Scenes.Prefab("Prefabs/Talking/talkingItem").AddComponent<ChatItem>());
		// Food prefabs 130 to 144 cover every foodID that BuildProps assigns: 130, 131, and 134 to
		// 144.
		for (int id = 130; id <= 144; id++) Food("Prefabs/Food/Sp_Food_Hamburg_" + id);
	}

	/// <summary>The props of enum_Prop_ID as the bundles hold them (groups: 1 speed, 2 control, 3 shield, 4 cover, 5 ghost, 6 elves, 7 grid, 8 bombs) and their effects.</summary>
	static void BuildProps()
	{
		// The second argument is the prop's i_Group, following the group list in the summary
		// above.
		Prop<WingController>("Pr_Wing", 1);
		Prop<TurtleShellController>("Pr_TurtleShell", 1);
		Prop<IceController>("Pr_Ice", 2);
		Prop<BananaController>("Pr_Banana", 2);
		Prop<DiamondCoverController>("Pr_DiamondCover", 4);
		// The shield is given one defensive group, 2, which is the group of the ice, banana and
		// bubble props.
		Prop<DefensiveShield>("Pr_DefensiveShield", 3).i_DefensiveGroups = new[] { 2 };
		Prop<Ghost>("Pr_Ghost", 5);
		Prop<LightningController>("Pr_Electric_01", 8);
		Prop<ElecticGrid>("Pr_Electic_Grid", 7);
		Prop<NormalBombController>("Pr_NormalBomb", 8);
		Prop<SmokeBombController>("Pr_SmokeBomb", 8);
		Prop<CoinController>("Pr_Coin", 9);
		Prop<SpriteController>("Pr_Sprite", 6);
		Prop<SnatchHumberController>("Pr_SnatchHamb", 6);
		Prop<Sprite_Bubble>("Pr_Sprite_Bubble", 6);
		Prop<Bubble>("Pr_Bubble", 2);
		// The portal bundle is also tagged Pr_Portal.
		Prop<PortalController>("Pr_Portal", 9).tag = "Pr_Portal";
		Prop<HambugryController>("Pr_Hamburg", 9).foodID = 130;
		// i runs from 0 to 10, so Pr_Hamburg_0 gets food 134 and Pr_Hamburg_10 gets food 144.
		for (int i = 0; i <= 10; i++) Prop<HambugryController>("Pr_Hamburg_" + i, 9).foodID = 134 + i;
		Prop<RedHambugryController>("Pr_HamburgRed", 9).foodID = 131;
		Prop<HambugryController>("Pr_HamburgTeamRed", 9).currentHumburg = enum_HumburgMode.Humburg_Red;
		Prop<HambugryController>("Pr_HamburgTeamBlue", 9).currentHumburg = enum_HumburgMode.Humburg_Blue;
		// The time bomb is made with Scenes.Prefab instead of Bundle, with a Time label for its
		// countdown text.
		GameObject timeBomb = Scenes.Prefab("Pr_TimeBomb");
		timeBomb.AddComponent<TimeBombController>().LabelTime = Scenes.Child(timeBomb, "Time", typeof(UILabel)).GetComponent<UILabel>();
		// The effect objects with an _S suffix carry an AudioSource next to their effect script.
		Bundle("Pr_Wing_S", typeof(AudioSource), typeof(WingBufferEffect));
		Bundle("Pr_TurtleShell_S", typeof(AudioSource), typeof(BufferEffect));
		Bundle("Pr_DefensiveShield_S", typeof(AudioSource), typeof(DefensiveShieldEffect));
		Bundle("Pr_Electric_01_S", typeof(AudioSource), typeof(LightningEffectController));
		Bundle("Pr_Electic_Grid_Effect_02", typeof(SphereCollider), typeof(ElecticGridEffect));
		Bundle("Pr_Elf", typeof(AudioSource), typeof(ElfController));
		Bundle("Pr_SnatchEffect", typeof(AudioSource), typeof(SnatchElfController));
		Bundle("Pr_Elf_Bubble", typeof(AudioSource), typeof(Elf_Bubble));
		// These effects are only registered as empty bundle objects, with no components.
		foreach (string effect in new[] { "Pr_IceEffect", "Pr_Slide_Yanwu_01_S", "Pr_Kingkong_01_S", "Pr_NormalBomb_S", "Pr_Bomb_Effect", "Pr_TimeBomb_S",
			"Pr_SmokeBomb_S", "Pr_BubbleEffect", "Pr_Food_Add_01_S", "Pr_EvilDragonFear", "Pr_EvilDragonFear_Judun", "Pr_EvilDragonFear_Isshoojiashang", "Pr_EvilDragonFear_Chuanyimichang" })
			Bundle(effect);
	}

	/// <summary>
	/// Each prop bundle gets a SphereCollider, an AudioSource and the controller type. It also gets
	/// its group, and s_Annoucement set to the bundle name.
	/// </summary>
	static T Prop<T>(string name, int group) where T : cls_Prop
	{
		T prop = Bundle(name, typeof(SphereCollider), typeof(AudioSource), typeof(T)).GetComponent<T>();
		prop.i_Group = group;
		prop.s_Annoucement = name;
		return prop;
	}

	// ---------------------------------------------------------------- scenes

	/// <summary>The room: PlayerRoomManager with its labels and the countdown label.</summary>
	static void BuildRoom()
	{
		GameObject room = new GameObject("PlayerRoomManager");
		// The room stays inactive while its fields are filled and wired. In Unity, the components
		// of an inactive object don't start until it is activated, so they start with these fields
		// already set.
		room.SetActive(false);
		PlayerRoomManager m = room.AddComponent<PlayerRoomManager>();
		m.m_CountTimeGO = new[] { Scenes.Child(room, "CountTime", typeof(UILabel)) };
		m.m_buttonCancelReady = Scenes.Child(room, "Button_CancelReady", typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
		m.m_GetReadyButton = Scenes.Child(room, "Button_Ready").transform;
		m.m_CancelReadyButton = m.m_buttonCancelReady.transform;
		m.sprite_pision = new UISprite[0];
		// All three fields share one empty array.
		m.m_PlayerPositionGO = m.m_lockGO = m.m_positionButton = new GameObject[0];
		Scenes.Wire(m);
		room.SetActive(true);
	}

	/// <summary>MultiPlay: camera, joystick, the HUD (UI_NetworkPlaying/NetWorkPlayingUI) and LevelManager.</summary>
	static void BuildMatch()
	{
		// The bundles and prefabs are registered before the scene objects that may load them.
		BuildRig();
		Bundle("Ground");
		BuildUiPrefabs();
		BuildProps();

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraController>();
		cam.AddComponent<MotionBlur>().enabled = false;
		cam.AddComponent<BlurEffect>().enabled = false;

		GameObject stick = new GameObject("JoyStick");
		// The joystick is kept inactive until its camera and child objects are assigned.
		stick.SetActive(false);
		JoyStickController js = stick.AddComponent<JoyStickController>();
		stick.AddComponent<BoxCollider>();
		js.mCamera = cam.GetComponent<Camera>();
		js.mstickBG = Scenes.Child(stick, "BG");
		js.mstickGO = Scenes.Child(stick, "Stick");
		stick.SetActive(true);

		GameObject root = new GameObject("UI_NetworkPlaying");
		GameObject hud = Scenes.Child(root, "NetWorkPlayingUI");
		// The HUD is built inactive and only switched on after wiring and the score text are set.
		hud.SetActive(false);
		hud.AddComponent<AudioSource>();
		NetWorkPlayingUI ui = hud.AddComponent<NetWorkPlayingUI>();
		ui.m_countDownTime = Row(hud, "CountDown", 4);
		ui.m_PlayerRanks = Row(hud, "Rank", 8, typeof(UILabel));
		ui.m_PlayerScore = Row(hud, "Score", 8, typeof(UILabel));
		ui.m_headGO = new GameObject[0];
		ui.m_TimeLeft = Scenes.Child(hud, "m_TimeLeft", typeof(UILabel), typeof(TweenScale));
		ui.m_TimeLeft.GetComponent<TweenScale>().enabled = false;
		ui.m_AnnouncementPanel3 = Scenes.Child(hud, "m_AnnouncementPanel3");
		ui.m_AnnouncementPanel3.AddComponent<UI_Show_Announcement3>().go_label = Scenes.Child(ui.m_AnnouncementPanel3, "Label", typeof(UILabel));
		ui.m_RebornConfirmGO = Scenes.Child(hud, "m_RebornConfirmGO");
		ui.m_RebornConfirmGO.SetActive(false);
		ui.m_RebornConfirmGO.AddComponent<UI_Reborn>().go_progress = Scenes.Child(ui.m_RebornConfirmGO, "Progress", typeof(UISlider));
		Scenes.Wire(ui);
		Scenes.Button(hud, "Button_Exit", hud, "ExitGame");
		// m_MyScore isn't assigned here, so it is expected to come from Scenes.Wire. The label
		// starts at "0".
		ui.m_MyScore.GetComponent<UILabel>().text = "0";
		hud.SetActive(true);

		GameObject lm = new GameObject("LevelManager");
		// LevelManager is activated last, after the player prefab, HUD and background plane are
		// given to it.
		lm.SetActive(false);
		LevelManager level = lm.AddComponent<LevelManager>();
		level.m_Player = BuildPlayerPrefab();
		level.m_GamePlayingUI = hud;
		level.m_planeBG = new GameObject("PlaneBG");
		lm.SetActive(true);
	}
}
