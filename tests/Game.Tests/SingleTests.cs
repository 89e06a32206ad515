// Single-player jobs: level select, a level's start, each mode's rules, the finish screens, pause,
// the star HUD, prop alerts and the tutorials, each from its button or server message.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class SingleTests : GameTest
{
	/// <summary>
	/// The player prefab built once per test instance and handed to the SinglePlay scene builder.
	/// </summary>
	readonly GameObject player;

	public SingleTests()
	{
		player = SingleScreens.RegisterLevelPrefabs();
		SingleScreens.RegisterLevelSelect();
		// The host's scene builder is saved first. After this, loading "SinglePlay" builds this
		// file's scene with this test's player, and every other scene still goes to the saved
		// builder.
		Action<string> hostBuild = Engine.SceneBuilder;
		Engine.SceneBuilder = s => { if (s == "SinglePlay") SingleScreens.BuildSinglePlay(player); else hostBuild(s); };
	}

	/// <summary>A script's exception in a level fails the test.</summary>
	public override void Dispose()
	{
		string[] thrown;
		// Error lines starting with "Error: System." are copied under the log's lock before
		// cleanup. The assert runs only after base.Dispose, so the cleanup happens even when the
		// test fails.
		lock (Engine.Logs) thrown = Engine.Logs.Where(l => l.StartsWith("Error: System.")).ToArray();
		base.Dispose();
		Assert.True(thrown.Length == 0, string.Join("\n", thrown));
	}

	// ---------------------------------------------------------------- helpers

	static T One<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	static T[] All<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	/// <summary>Logs in with the given single-level lock bits (profile slls.sS), hints off.</summary>
	HallManager Login(int lockBits = 0)
	{
		// The profile is the first line starting with "{" in the stub server's 6/601 reply.
		// "\"sS\":0" in it is replaced with the given lock bits; if the stub line lacks that exact
		// text, the profile is sent unchanged.
		string profile = File.ReadAllLines(Path.Combine(Scenes.FindStreamingAssets(), "..", "..", "stubs", "GameServer", "data", "replies", "6_601.txt")).First(l => l.StartsWith("{"));
		server.SetReply("6", "601", profile.Replace("\"sS\":0", "\"sS\":" + lockBits));
		HallManager hall = LoginAsGuest();
		GlobalController.m_CurrentGameSettings.b_NewPlayerMention = false;
		return hall;
	}

	/// <summary>Opens the level select from the hall and returns its item for the level.</summary>
	HallSingleLevelItem LevelItem(int level)
	{
		// The level select opens only if it isn't already there, and one step lets the items
		// appear. Single throws when no item, or more than one, matches the level.
		if (!GameObject.Find("UI_Hall_GameBegin")) { HallManager.shareInstance.GameBegin(); Engine.Step(); }
		return All<HallSingleLevelItem>().Single(i => i.i_Level == level);
	}

	void ClickLevel(int level) { LevelItem(level).transform.Find("Button").SendMessage("OnClick"); Engine.Run(0.3f); }

	/// <summary>
	/// Unity's == null also treats a destroyed object as null. An item therefore counts as unlocked
	/// once its Lock object has been removed.
	/// </summary>
	static bool Locked(HallSingleLevelItem item) { return item.m_Lock != null; }

	static void Answer(bool yes)
	{
		// Fails with "no yes/no box" rather than a null reference when no box is shown.
		UI_YesOrNoMessageBox box = One<UI_YesOrNoMessageBox>();
		Assert.True(box != null, "no yes/no box");
		box.transform.Find(yes ? "Button_Yes" : "Button_No").SendMessage("OnClick");
	}

	/// <summary>The args of the last 10/action request, waiting a little for it to arrive.</summary>
	string[] Sent(string action)
	{
		// Waits up to 2000 for the 10/action request, then takes the last matching request. It
		// returns null if none arrived.
		server.WaitFor("10", action, 2000);
		GameServer.Request r = server.Received.LastOrDefault(q => q.Module == "10" && q.Action == action);
		return r == null ? null : r.Args;
	}

	/// <summary>Loads the level as the game does (name set, SinglePlay loaded) and runs to the end of the countdown.</summary>
	GameLogic_Single Play(string level)
	{
		Login();
		SingleScreens.FillSceneResources(level);
		GlobalController.GetThis().SetLoadLevelName(level);
		Application.LoadLevel("SinglePlay");
		// Runs for up to 10 until the level's logic exists and is playing. The log is attached as
		// the failure message.
		Assert.True(Engine.RunUntil(() => Logic() != null && Logic().m_GameStatus == enum_GameStatus.GamePlaying, 10), Log());
		return Logic();
	}

	/// <summary>
	/// Null when no SingleModeManager exists, so RunUntil conditions can poll it before the scene
	/// has loaded.
	/// </summary>
	static GameLogic_Single Logic() { return SingleModeManager.GetThis() ? SingleModeManager.GetThis().GetGameLoginc() : null; }
	static SinglePlayerController PlayerCtl() { return SingleModeManager.GetThis().GetPlayer().GetComponent<SinglePlayerController>(); }
	static DemoUIManager Hud() { return SingleModeManager.GetThis().m_UI; }
	static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

	/// <summary>The player walks into the object (its trigger fires).</summary>
	static void Touch(GameObject go) { go.SendMessage("OnTriggerEnter", SingleModeManager.GetThis().GetPlayer().collider); }

	/// <summary>
	/// Finds every object that carries component T and returns its GameObject.
	/// </summary>
	static GameObject[] Props<T>() where T : Component { return All<T>().Select(c => c.gameObject).ToArray(); }

	// ---------------------------------------------------------------- 1. level select

	[Fact]
	public void LevelSelectLocksFromProfileAndUnlockWithGold()
	{
		// The mapping is bit k opens level k + 3. Bits 1 and 2 (value 3) open levels 3 and 4.
		Login(lockBits: 3);	// levels 3 and 4 open
		Assert.False(Locked(LevelItem(3)));
		Assert.False(Locked(LevelItem(4)));
		Assert.True(Locked(LevelItem(7)));

		ClickLevel(8);	// level 7 before it is still locked
		Assert.Contains("必须先解锁上一个关卡", Shown());

		// The server answers the 1006 unlock request with the level number.
		server.SetReply("10", "1006", "7");
		ClickLevel(7);
		Assert.Equal("是否花费700金币解锁Mode7模式?", One<UI_YesOrNoMessageBox>().label_Descript.text);
		Answer(true);
		Assert.True(Engine.RunUntil(() => !Locked(LevelItem(7)), 3), Log());
		Assert.Equal(new[] { "7" }, Sent("1006"));
		// Unlocking level 7 sets bit 4 (value 16), so the lock status becomes 3 + 16 = 19.
		Assert.Equal(3 + 16, cls_PlayerData.GetPlayerData().GetLevelLockStatus().sS);
	}

	[Fact]
	public void ModeSelectGridPlaysAnOpenLevelAndNotALockedOne()
	{
		Login().GameModelSelect();
		// The level file lists levels 0 to 9. Only levels 0 and 1 have status 1, and level 1 has 2
		// stars. The new GameSelectManager then reads it as the GameSelect scene.
		File.WriteAllText(Path.Combine(dataFolder, "playerLevel.ini"), "[" + string.Join(",", Enumerable.Range(0, 10)
			.Select(i => "{\"i_Level\":" + i + ",\"i_Status\":" + (i < 2 ? 1 : 0) + ",\"i_StarNum\":" + (i == 1 ? 2 : 0) + "}")) + "]");
		new GameObject("GameSelectManager").AddComponent<GameSelectManager>();	// the GameSelect scene
		Engine.Step();

		// GUI.Pressed picks which drawn button counts as pressed in the next step. The "LOCK:3"
		// button leaves the scene unchanged, while "PLAY:2 Num:2" loads SinglePlay with Level_2.
		GUI.Pressed = text => text == "LOCK:3";
		Engine.Step();
		Assert.Equal("GameSelect", Application.loadedLevelName);
		GUI.Pressed = text => text == "PLAY:2 Num:2";
		Engine.Step();
		Assert.Equal(("SinglePlay", "Level_2"), (Application.loadedLevelName, GlobalController.GetThis().GetLoadLevelName()));
	}

	[Fact]
	public void TimedLevelEntersOnlyWhileRunsLeftToday()
	{
		Login(lockBits: 3);
		GlobalController.GetThis().m_TechingInfo.b_AskToInControlGuide = true;	// the tutorial offer was answered
		// With "left":0 no runs remain, and the limit message is shown. With "left":2 the same
		// click opens the challenge screen instead.
		server.SetReply("10", "1004", "{\"lv\":4,\"left\":0}");
		ClickLevel(4);
		// The click sends 1012 and then 1004 with the level number.
		Assert.True(server.WaitFor("10", "1012", 2000));
		Assert.Equal(new[] { "4" }, Sent("1004"));
		Assert.True(Engine.RunUntil(() => Shown().Contains("今日进入该副本的最大次数"), 3), Log());

		server.SetReply("10", "1004", "{\"lv\":4,\"left\":2}");
		ClickLevel(4);
		Assert.True(Engine.RunUntil(() => One<UI_Challenge>() != null, 3), Log());
		UI_Challenge challenge = One<UI_Challenge>();
		Assert.Equal(enum_GameName.吃金币.ToString(), challenge.lable_gamename.text);
		// The scene resources are filled only just before Go, because loading the level needs
		// them.
		SingleScreens.FillSceneResources("Level_4");
		challenge.transform.Find("Button_Go").SendMessage("OnClick");
		Assert.True(Engine.RunUntil(() => Logic() is GameLogic_CollectCoins, 10), Log());
	}

	[Theory]
	[InlineData("0", false)]
	[InlineData("1", true)]
	public void TreasureLevelNeedsAKey(string reply, bool enters)
	{
		Login(lockBits: 3);
		server.SetReply("10", "1003", reply);
		ClickLevel(3);
		Assert.True(server.WaitFor("10", "1003", 2000));
		// The result of this wait is ignored because either outcome is valid. The two asserts
		// below check which one happened, based on whether the 1003 reply was "0" or "1".
		Engine.RunUntil(() => Shown() != "" || One<UI_Challenge>() != null, 3);
		Assert.Equal(enters, One<UI_Challenge>() != null);
		Assert.Equal(!enters, Shown().Contains("没有进入宝箱副本的钥匙"));
	}

	[Theory]
	[InlineData("1008", SRCode.金币不足, "金币不足")]
	[InlineData("1008", SRCode.必须先解锁上一个关卡, "必须先解锁上一个关卡")]
	[InlineData("1010", SRCode.副本未解锁, "副本尚未解锁")]
	public void LevelErrorsShowTheirBox(string action, SRCode code, string text)
	{
		Login();
		// Push delivers the error code without a request, as a server message would.
		server.Push("10", action, ((int)code).ToString());
		Assert.True(Engine.RunUntil(() => Shown().Contains(text), 3), Log());
	}

	// ---------------------------------------------------------------- 2. a level starts

	[Fact]
	public void LevelStartsWithCountdownAndTimer()
	{
		Login();
		SingleScreens.FillSceneResources("Level_4");
		GlobalController.GetThis().SetLoadLevelName("Level_4");
		Application.LoadLevel("SinglePlay");
		// Stops during the countdown, before play begins, so the start state can be checked.
		Assert.True(Engine.RunUntil(() => Logic() != null && Logic().m_GameStatus == enum_GameStatus.GameCountDownLock, 10), Log());
		Engine.Step();
		Assert.IsType<GameLogic_CollectCoins>(Logic());
		Assert.True(Hud().m_Timer[2].activeSelf);	// "3"
		Assert.Equal("60", Text(Hud().m_TimeLeft));
		Assert.True(GameObject.Find("/SceneObjects/Ground") != null);
		// The Level_4 props file yields four coins.
		Assert.Equal(4, Props<CoinController>().Length);
		Assert.False(PlayerCtl().b_PlayerControl);

		// Run in seconds. "GO" shows just after 3 s, play starts within a second more, and the
		// time label then counts down from 60.
		Engine.Run(3.1f);
		Assert.True(Hud().m_Timer[3].activeSelf);	// "GO"
		Engine.Run(1f);
		Assert.Equal(enum_GameStatus.GamePlaying, Logic().m_GameStatus);
		Assert.True(PlayerCtl().b_PlayerControl);
		Engine.Run(2.1f);
		Assert.Equal("57", Text(Hud().m_TimeLeft));
	}

	// ---------------------------------------------------------------- 4. finish

	[Fact]
	public void WinSendsResultAndFinishScreenShowsIt()
	{
		Play("Level_1");
		// The 1001 reply carries the values the finish screen shows: slls.bs 80 as my record, bs
		// 99 as the world record, exp 60 and jb 50.
		server.SetReply("10", "1001", "4/407 {\"jb\":1050,\"yb\":100,\"exp\":60,\"grade\":2}", "{\"exp\":60,\"jb\":50,\"s\":0,\"t\":0,\"bs\":99,\"slls\":{\"bs\":80,\"bt\":0}}");
		Touch(GameObject.Find("/ScenePropsObjects/FatPanda"));
		// The result is sent as level, score and two zeros. The win on Level_1 comes from touching
		// the fat panda.
		Assert.Equal(new[] { "1", "0", "0", "0" }, Sent("1001"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("UI_SingleGameFinish") != null, 3), Log());
		Engine.Run(5f);
		UI_SingleGameFinish finish = GameObject.Find("UI_SingleGameFinish").GetComponent<UI_SingleGameFinish>();
		UI_GameResultPlayerInfo info = finish.m_GameResultInfo;
		Assert.Equal("80", info.label_MyRecord.text);
		Assert.Equal("99", info.label_WorldRecord.text);
		Assert.Equal("60", info.label_ex.text);
		Assert.Equal("50", info.label_Coin.text);
		Assert.Equal("20/110", finish.myExpLabel1.text);
		Assert.True(info.go_LevelUp.activeSelf);
		// The play UI is gone once the finish screen is up.
		Assert.False(GameObject.Find("UI_SinglePlay"));

		finish.transform.Find("Button_Back").SendMessage("OnClick");
		Assert.True(Engine.RunUntil(() => HallManager.shareInstance != null, 3), Log());
	}

	// ---------------------------------------------------------------- 3. each mode's rules

	static void TimeOut() { Engine.Run(61f, 0.1f); }
	/// <summary>
	/// The player is put below the ground and one frame runs, which is enough for the level to
	/// register the fall.
	/// </summary>
	static void Fall() { SingleModeManager.GetThis().GetPlayer().transform.position = new Vector3(0, -1, 0); Engine.Step(); }
	static int Foods() { return PlayerCtl().m_FoodsList.Count; }
	static HambugryController[] Burgers(int id) { return All<HambugryController>().Where(h => h.foodID == id).ToArray(); }
	/// <summary>
	/// Touches up to n burgers of the id, running one frame after each touch.
	/// </summary>
	static void Pick(int id, int n) { foreach (HambugryController b in Burgers(id).Take(n)) { Touch(b.gameObject); Engine.Step(); } }

	[Fact]
	public void BaseLevelHandsOutFoodAtEachPandaAndWinsAtTheLast()
	{
		Play("Level_11");
		Assert.Equal(3, Foods());
		Touch(GameObject.Find("/ScenePropsObjects/FatPanda"));
		Engine.Run(2.1f);
		// The second panda ends the level, so 1001 is sent only now.
		Assert.Equal(2, Foods());	// half of three thrown, rounded down
		Assert.DoesNotContain(server.Received, r => r.Action == "1001");
		Touch(GameObject.Find("/ScenePropsObjects/FatPanda2"));
		Assert.Equal(new[] { "11", "0", "0", "0" }, Sent("1001"));
		Assert.Equal(enum_GameStatus.GameWin, Logic().m_GameStatus);
	}

	[Fact]
	public void CollectCoinsCountsCoinsAndSendsThemWhenTimeIsUp()
	{
		Play("Level_4");
		GameObject[] coins = Props<CoinController>();
		Touch(coins[0]);
		Touch(coins[1]);
		Engine.Run(3f);
		Assert.Equal("2", Text(Hud().m_MyScore));
		// Four coins remain in the scene after two are taken and three seconds pass.
		Assert.Equal(4, Props<CoinController>().Length);	// taken coins come back
		TimeOut();
		Assert.Equal(new[] { "4", "2", "0", "0" }, Sent("1001"));
	}

	[Fact]
	public void StackFoodScoresEveryFiveBurgers()
	{
		Play("Level_5");
		Pick(136, 5);
		Engine.Run(1f);
		Assert.Equal(0, Foods());
		TimeOut();
		// Five burgers of one id in hand score 10 and clear the stack.
		Assert.Equal(new[] { "5", "10", "0", "0" }, Sent("1001"));
	}

	[Fact]
	public void PushOilBoxWinsWhenThreeBarrelsReachTheZone()
	{
		Play("Level_6");
		GameObject area = GameObject.Find("/ScenePropsObjects/OilBoxArea");
		GameObject[] barrels = GameObject.Find("/ScenePropsObjects").transform.Cast<Transform>().Where(t => t.name == "Tr_Underground_Barrel_Iron_02").Select(t => t.gameObject).ToArray();
		area.SendMessage("OnTriggerEnter", barrels[0].collider);
		Assert.Equal("还有 2 个油漆桶等待你推动", Text(Hud().m_AnnouncementText));
		area.SendMessage("OnTriggerEnter", barrels[1].collider);
		Assert.DoesNotContain(server.Received, r => r.Action == "1001");
		area.SendMessage("OnTriggerEnter", barrels[2].collider);
		Assert.Equal(new[] { "6", "0", "0", "0" }, Sent("1001"));
	}

	[Fact]
	public void CollectSameFoodsTakesOnlyTheShapeInHand()
	{
		Play("Level_7");
		Engine.Run(10.5f);	// all three waves are out
		int shape = ((Transform)PlayerCtl().m_FoodsList[0]).GetComponent<cls_Food>().i_ID;
		// The other shape is whichever of 142 and 143 is not in hand.
		int other = shape == 142 ? 143 : 142;
		int others = Burgers(other).Length;
		Touch(Burgers(other)[0].gameObject);
		Engine.Step();
		// Touching a burger of the other shape leaves the hand at one food, and that burger stays
		// in the scene.
		Assert.Equal(1, Foods());
		Assert.Equal(others, Burgers(other).Length);
		Pick(shape, 3);
		Engine.Run(1f);
		Assert.Equal(0, Foods());
		TimeOut();
		Assert.Equal(new[] { "7", "10", "0", "0" }, Sent("1001"));
	}

	[Fact]
	public void SendFoodDirectlyScoresEachDelivery()
	{
		Play("Level_8");
		// The expected score: 10 for each food with id 135 and 20 for any other. For example, one
		// 135 and two others give 10 + 20 + 20 = 50.
		int score = PlayerCtl().m_FoodsList.Cast<Transform>().Sum(t => t.GetComponent<cls_Food>().i_ID == 135 ? 10 : 20);
		Touch(GameObject.Find("/ScenePropsObjects/FatPanda"));
		Assert.Equal("成功送达\n加" + score + "分", Text(Hud().m_PropAlertText));
		Assert.Equal(0, Foods());
		TimeOut();
		Assert.Equal(new[] { "8", score.ToString(), "0", "0" }, Sent("1001"));
	}

	[Fact]
	public void ProtectFoodWinsAtTheGoalAndRestartsWhenTheFoodIsGone()
	{
		Play("Level_9");
		GameObject first = SingleModeManager.GetThis().GetPlayer();
		// Removing all three foods loses the level. After a moment the player object is replaced
		// and the countdown runs again.
		PlayerCtl().DestoyFoods(3);
		Engine.Run(1.2f);
		Assert.False(first);	// lost: the player is replaced and counts down again
		Assert.Equal(enum_GameStatus.GameCountDownLock, Logic().m_GameStatus);
		Assert.Equal(3, Foods());
		Engine.Run(4f);
		Touch(GameObject.Find("/ScenePropsObjects/FatPanda"));
		Engine.Run(2.5f);
		Assert.Equal(new[] { "9", "0", "0", "0" }, Sent("1001"));
	}

	[Fact]
	public void CollectFoodsScoresBurgersBroughtToThePanda()
	{
		Play("Level_10");
		Pick(137, 2);
		Touch(GameObject.Find("/ScenePropsObjects/FatPanda"));
		Assert.Equal(0, Foods());
		TimeOut();
		// Two burgers of id 137 brought to the panda score 40, i.e. 20 each.
		Assert.Equal(new[] { "10", "40", "0", "0" }, Sent("1001"));
	}

	[Theory]
	[InlineData("Level_5")]
	[InlineData("Level_7")]
	[InlineData("Level_8")]
	[InlineData("Level_10")]
	public void FallingOffRestartsWithACountdown(string level)
	{
		Play(level);
		Fall();
		Assert.Equal(enum_GameStatus.GameFail, Logic().m_GameStatus);
		Engine.Run(1.1f);
		Assert.Equal(enum_GameStatus.GameCountDownLock, Logic().m_GameStatus);
		// After a fall the new player starts at the origin. No result is sent.
		Assert.Equal(Vector3.zero, SingleModeManager.GetThis().GetPlayer().transform.position);
		Engine.Run(4f);
		Assert.Equal(enum_GameStatus.GamePlaying, Logic().m_GameStatus);
		Assert.DoesNotContain(server.Received, r => r.Action == "1001");
	}

	// ---------------------------------------------------------------- 8. prop alerts

	[Fact]
	public void PickupShowsThePropAlertAndScoreEffectForAWhile()
	{
		Play("Level_4");
		// The alert panel is hidden first, so that showing it can be attributed to the coin.
		Hud().m_PropAlertPanel.SetActive(false);
		Touch(Props<CoinController>()[0]);
		Assert.True(Hud().m_PropAlertPanel.activeSelf);
		Assert.Equal("金币+1", Text(Hud().m_PropAlertText));
		Assert.Equal("+1", Text(Hud().m_HambugryScore));
		// The "+1" effect is parented under the HUD. Two seconds later the alert, the score text
		// and the effect are all gone.
		Assert.Equal(Hud().transform, GameObject.Find("AddScoreEffect").transform.parent);
		Engine.Run(2.1f);
		Assert.False(Hud().m_PropAlertPanel.activeSelf);
		Assert.Equal("", Text(Hud().m_HambugryScore));
		Assert.False(GameObject.Find("AddScoreEffect"));
	}

	// ---------------------------------------------------------------- 3/5. treasure level

	static int[] Ints(string[] args) { return args.Select(int.Parse).ToArray(); }

	[Fact]
	public void TreasureStackOfFourTurnsOtherBurgersIntoChests()
	{
		Play("Level_3");
		Assert.Equal(4, Burgers(134).Length);
		Assert.Equal(4, Burgers(135).Length);
		Pick(134, 4);
		Engine.Run(0.6f);
		Assert.Empty(All<HambugryController>());
		// Only root-level chests count here, which leaves out the chests inside the finish
		// screen's treasure slots.
		Treasure[] chests = All<Treasure>().Where(t => t.transform.parent == null).ToArray();
		Assert.Equal(4, chests.Length);
		Touch(chests[0].gameObject);
		// Labels in Normal, Good, Legend order, indexed by the chest type cast to int.
		Assert.Equal("1", new[] { Hud().label_NormalNum, Hud().label_GoodNum, Hud().label_LegendNum }[(int)chests[0].m_Type].text);
		Engine.Run(7.5f);
		Assert.Empty(All<Treasure>().Where(t => t.transform.parent == null));	// chests vanish, burgers come back
		Assert.Equal(8, All<HambugryController>().Length);
		Fall();
		// The 1002 request sends the three chest counts. After one chest is picked, the three
		// counts sum to 1.
		Assert.Equal(1, Ints(Sent("1002")).Sum());
	}

	[Fact]
	public void TreasureFinishOpensChestsFromTheCarousel()
	{
		Play("Level_3");
		server.SetReply("10", "1002", "{\"norN\":2,\"uncN\":0,\"legN\":1}");
		server.SetReply("10", "1005", "3");
		Fall();
		// No chests were collected, so all three counts are 0.
		Assert.Equal(new[] { "0", "0", "0" }, Sent("1002"));
		Assert.True(Engine.RunUntil(() => GameObject.Find("UI_SingleGameFinish/panel_TreasurePart") != null, 5), Log());
		UI_SingleGameFinish_Tresure carousel = One<UI_SingleGameFinish_Tresure>();
		Assert.Equal(new[] { "2", "0", "1" }, new[] { carousel.label_NorNum.text, carousel.label_GoodNum.text, carousel.label_LegendNum.text });
		Click("UI_SingleGameFinish/Button_Open");	// the good chest is in front: none left
		Assert.Contains("该宝箱剩余个数不足", Shown());
		Assert.DoesNotContain(server.Received, r => r.Action == "1005");
		One<UI_SystemMessgeBox>().transform.Find("Button_OK").SendMessage("OnClick");

		// The slots are the labels' parents. Their x scales are recorded before the carousel
		// turns.
		Transform normal = carousel.label_NorNum.transform.parent, good = carousel.label_GoodNum.transform.parent;
		float normalScale = normal.localScale.x, goodScale = good.localScale.x;
		Click("UI_SingleGameFinish/Button_Left");
		// Run in 0.03 s steps for 1.2 s, long enough for one turn.
		Engine.Run(1.2f, 0.03f);
		// each step grows the chest coming to the front by 50 and shrinks the one leaving by 50, the last frame's overshoot taken back
		Assert.Equal(normalScale + 50, normal.localScale.x, 2);
		Assert.Equal(goodScale - 50, good.localScale.x, 2);
		Click("UI_SingleGameFinish/Button_Open");
		// Opening a normal chest sends 1005 with type 1. The reply "3" shows the 10-gold reward
		// and lowers the normal count from 2 to 1.
		Assert.Equal(new[] { "1" }, Sent("1005"));
		Assert.True(Engine.RunUntil(() => Shown().Contains("宝箱奖励 10个金币"), 3), Log());
		Assert.Equal("1", carousel.label_NorNum.text);

		server.Push("10", "1009", ((int)SRCode.宝箱个数不足).ToString());
		Assert.True(Engine.RunUntil(() => Shown().Contains("该宝箱剩余个数不足"), 3), Log());
		One<UI_SystemMessgeBox>().transform.Find("Button_OK").SendMessage("OnClick");
		// Turning right after the turn left brings both slots back to their recorded scales.
		Click("UI_SingleGameFinish/Button_Right");
		Engine.Run(1.2f, 0.03f);
		Assert.Equal(normalScale, normal.localScale.x, 2);
		Assert.Equal(goodScale, good.localScale.x, 2);
	}

	// ---------------------------------------------------------------- 6. pause and options

	[Fact]
	public void OptionsPauseTheLevelAndLeavingSavesSettings()
	{
		Play("Level_4");
		// The setting button pauses the level and hides the player, and the time label holds still
		// while paused.
		Click("UI_SinglePlay/DemoUIManager/Button_Setting");
		Assert.Equal(enum_GameStatus.GameStop, Logic().m_GameStatus);
		Assert.False(SingleModeManager.GetThis().GetPlayer().activeSelf);
		string left = Text(Hud().m_TimeLeft);
		Engine.Run(2f);
		Assert.Equal(left, Text(Hud().m_TimeLeft));
		Click("UI_Option/Button_Help");
		Assert.Contains("关卡玩法 在有限的时间内无限的吃金币", Shown());

		Click("UI_SinglePlay/DemoUIManager/Button_Setting");	// the same button closes it
		Engine.Step();
		Assert.Equal(enum_GameStatus.GamePlaying, Logic().m_GameStatus);
		Assert.False(GameObject.Find("UI_Option"));

		Click("UI_SinglePlay/DemoUIManager/Button_Setting");
		// Music volume is set to 0.2 before leaving. Exit and then panal2's Confirm return to the
		// hall.
		GameObject.Find("UI_Option").SendMessage("UpdateMusicVolume", 0.2f);
		Click("UI_Option/Button_Exit");
		Click("UI_Option/panal2/Button_Confirm");
		Assert.True(Engine.RunUntil(() => HallManager.shareInstance != null, 3), Log());
		// The settings file's path is kept in a private static field, read here through
		// reflection.
		string file = (string)typeof(GlobalController).GetField("s_SettingFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		Assert.Contains("\"f_MusicVolume\":0.2", File.ReadAllText(file));
	}

	// ---------------------------------------------------------------- 7. star HUD

	[Fact]
	public void StarHudCountsCoinCombosAndAwardsAStarThatFades()
	{
		Play("Level_4");
		StarLevelManager stars = One<StarLevelManager>();
		// The star HUD is placed under the HUD's anchor.
		Assert.Equal(Hud().m_Anchor.transform, stars.transform.parent);
		GameObject[] coins = Props<CoinController>();
		Touch(coins[0]);
		Assert.False(stars.sprite_stars[0].gameObject.activeSelf);
		Touch(coins[1]);	// a combo of two: 50 + 50 + 60 points, past the first 100
		Assert.True(stars.sprite_stars[0].gameObject.activeSelf);
		Assert.False(stars.sprite_stars[1].gameObject.activeSelf);
		Assert.Equal("疯狂积分", stars.label_name.text);
		Assert.Equal("2", stars.label_CoinCombo.text);
		Engine.Run(35f, 0.1f);	// the score runs down at 5 a second
		Assert.False(stars.sprite_stars[0].gameObject.activeSelf);
		Assert.Equal("", stars.label_name.text);
	}

	// ---------------------------------------------------------------- 9. tutorials

	/// <summary>Runs the tutorial as a player would: closes each text panel it opens and does what each step asks.</summary>
	void Walk(Func<bool> done, Action act, float seconds)
	{
		// The tutorial's text panels are handled on every polling step, and act() runs each time,
		// until done() holds or the time runs out.
		UI_NewGuide ui = One<UI_NewGuide>();
		Assert.True(Engine.RunUntil(() =>
		{
			foreach (GameObject panel in new[] { ui.go_GuideContent, ui.go_GuideContent3 })	// the two that pause the game
				if (panel.activeSelf) panel.transform.Find("Button_Close").SendMessage("OnClick");
			act();
			return done();
		}, seconds, 0.05f), Log());
	}

	/// <summary>
	/// One status entry per tutorial. Levels 91 to 94 use indexes 0 to 3; 94 writes "[0,0,0,1,0]".
	/// </summary>
	static int[] TutorialStatus() { return GlobalController.GetThis().m_TechingInfo.status; }

	[Fact]
	public void DieDieLeTutorialCollectsTwoBurgersPlaysOnAndRecordsCompletion()
	{
		Play("Level_94");
		Assert.IsType<GameLogic_DieDieLe>(Logic());
		server.SetReply("10", "1001", "{\"exp\":10,\"jb\":5,\"s\":0,\"t\":0,\"bs\":0}");
		Walk(() => Burgers(135).Length == 1, () => { }, 5);
		// Burgers with ids 135 and 138 are touched on every step until two foods are in hand.
		Walk(() => Foods() == 2, () => { foreach (int id in new[] { 135, 138 }) foreach (HambugryController b in Burgers(id)) Touch(b.gameObject); }, 5);
		Walk(() => Logic().m_GameStatus == enum_GameStatus.GameWin, () => { }, 60);
		Assert.Equal(new[] { "94", "0", "0", "0" }, Sent("1001"));
		Assert.True(Engine.RunUntil(() => TutorialStatus()[3] == 1, 3), Log());
		Assert.True(GlobalController.GetThis().m_TechingInfo.b_DieDieLeFristIn);
		Assert.Contains("\"status\":[0,0,0,1,0]", File.ReadAllText(Path.Combine(dataFolder, "TechingConfig.ini")));
	}

	/// <summary>Keys held for what the tutorial's hint asks; the player is moved (no physics here) while a direction is open.</summary>
	void WalkAsAsked(string forwardHint, string backHint)
	{
		SinglePlayerController p = PlayerCtl();
		string hint = Text(One<UI_NewGuide>().go_LabelNewGuide);
		// W and S are held according to the current hint text. Acceleration is tilted towards
		// forward, towards back, or left at rest.
		Input.SetKey(KeyCode.W, hint.Contains(forwardHint));
		Input.SetKey(KeyCode.S, hint.Contains(backHint));
		Input.acceleration = new Vector3(0, hint.Contains(forwardHint) ? -0.4f : hint.Contains(backHint) ? -0.9f : -0.65f, 0);	// tilt, around the resting -0.65
		Vector3 forward = GameObject.Find("LevelDirection").transform.forward;
		// The player is moved half a unit along LevelDirection only when exactly one direction
		// flag is set.
		if (p.b_GoForward && !p.b_GoBack) p.transform.position += forward * 0.5f;
		if (p.b_GoBack && !p.b_GoForward) p.transform.position -= forward * 0.5f;
	}

	[Theory]
	[InlineData(91)]	// joystick (the keyboard stands in for the stick)
	[InlineData(92)]	// tilt
	public void WalkingTutorialGoesForwardAndBackAndRecordsCompletion(int level)
	{
		if (level == 91)	// offered the first time the coin level is chosen
		{
			Login(lockBits: 3);
			SingleScreens.FillSceneResources("Level_91");
			ClickLevel(4);
			Answer(true);
			// Answering yes to the offer on the coin level starts tutorial 91.
			Assert.True(GlobalController.GetThis().m_TechingInfo.b_AskToInControlGuide);
			Assert.True(Engine.RunUntil(() => Logic() != null && Logic().m_GameStatus == enum_GameStatus.GamePlaying, 10), Log());
			Input.PressKey(KeyCode.V);
		}
		else Play("Level_" + level);
		server.SetReply("10", "1001", "{\"exp\":10,\"jb\":5,\"s\":0,\"t\":0,\"bs\":0}");
		Walk(() => Logic().m_GameStatus == enum_GameStatus.GameWin, () => WalkAsAsked("向前", "向后"), 20);
		Assert.Equal(new[] { level.ToString(), "0", "0", "0" }, Sent("1001"));
		// Level 91 maps to index 0 and 92 to index 1, matching level - 91.
		Assert.True(Engine.RunUntil(() => TutorialStatus()[level - 91] == 1, 3), Log());
	}

	[Fact]
	public void TurningTutorialTurnsTheCameraThenCollectsFiveCoins()
	{
		Play("Level_93");
		server.SetReply("10", "1001", "{\"exp\":10,\"jb\":5,\"s\":0,\"t\":0,\"bs\":0}");
		UI_NewGuide ui = One<UI_NewGuide>();
		// The right arrow is held while the second guide panel is open. The camera's yaw ends
		// above 270.
		Walk(() => ui.label_Content.text.StartsWith("你学会如何转向了"), () => Input.SetKey(KeyCode.RightArrow, ui.go_GuideContent2.activeSelf), 10);
		Assert.True(Camera.main.transform.eulerAngles.y > 270);
		Walk(() => Logic().m_GameStatus == enum_GameStatus.GameWin, () => { foreach (GameObject coin in Props<CoinController>()) Touch(coin); }, 10);
		// All five coins count as props before the win.
		Assert.Equal(5, Logic().i_GetPropNum);
		Assert.Equal(new[] { "93", "0", "0", "0" }, Sent("1001"));
		Assert.True(Engine.RunUntil(() => TutorialStatus()[2] == 1, 3), Log());
	}

	[Fact]
	public void SpeedTutorialOnLevel2KeepsMovingToTheEnd()
	{
		Play("Level_2");
		Assert.IsType<Guide_Level2_New>(Logic().m_NewGuide);
		Input.PressKey(KeyCode.V);
		Engine.Step();
		Input.SetKey(KeyCode.W, true);
		float start = Time.time;
		Walk(() => Logic().m_GameStatus == enum_GameStatus.GameWin, () => { }, 15);
		// The win comes no sooner than five seconds after W is first held.
		Assert.True(Time.time - start >= 5f);	// kept moving for five seconds
		Assert.Equal(new[] { "2", "0", "0", "0" }, Sent("1001"));
	}
}
