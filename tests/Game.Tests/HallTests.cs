// Hall jobs: entering the hall, choosing a character, the daily reward, missions, the
// leaderboard, star challenges, the hall guide and the teaching mode.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static HallScreens;

public class HallTests : GameTest
{
	public HallTests()
	{
		// StartAnew does not set these statics. Zeroing them here makes every test begin with
		// character 0 chosen, hall mode 0 and no daily-active data.
		// ALockedCharacterShowsItsLevelAndIsNotChosen relies on the 0, and the daily reward test
		// relies on the null.
		cls_PlayerData.currentChoicePlayer = cls_PlayerData.lastChoicePlayer = 0;
		HallManager.i_HallGameMode = 0;
		GlobalController.animalDailyActive = null;
	}

	/// <summary>Logs in as guest with the guide on or off (saved settings) and the entry prefabs built.</summary>
	HallManager EnterHall(bool guide = false, int step = 0, bool rewardTaken = true)
	{
		// With rewardTaken the 4/405 reply says the reward was already claimed, and the tests
		// expect no TodayReword board. With false, the server's own data reply is used, and the
		// daily reward test finds a board.
		if (rewardTaken) server.SetReply("4", "405", "{\"isReward\":1,\"cDays\":1,\"rList\":[]}");
		// The settings file and the entry prefabs must exist before LoginAsGuest, because the hall
		// reads the guide flag and opens the bubble and reward board while it is being entered.
		Settings(dataFolder, guide, step);
		EntryPrefabs();
		HallManager hall = LoginAsGuest();
		return hall;
	}

	/// <summary>The 6/601 profile with another grade.</summary>
	void Grade(int grade)
	{
		// Takes the last line of the server's 6/601 reply file and swaps its "grade":1, for the
		// given grade. For example, Grade(40) turns it into "grade":40,. If the file held another
		// grade or no trailing comma, Replace would change nothing and the grade would stay.
		string profile = File.ReadLines(Path.Combine(server.DataDir, "replies", "6_601.txt")).Last();
		server.SetReply("6", "601", profile.Replace("\"grade\":1,", "\"grade\":" + grade + ","));
	}

	[Fact]
	public void EnteringTheHallShowsTheProfileAndTheMissionBubble()
	{
		// The server's own reward reply is kept here. The expected labels (Panda, 1000, 100, level
		// 1, portrait 02) are the values of its default profile reply.
		HallManager hall = EnterHall(rewardTaken: false);

		Assert.Equal("Panda", hall.m_nickName.GetComponent<UILabel>().text);
		Assert.Equal("1000", hall.m_Gold.GetComponent<UILabel>().text);
		Assert.Equal("100", hall.m_Money.GetComponent<UILabel>().text);
		Assert.Equal("1", hall.m_level.GetComponent<UILabel>().text);
		Assert.Equal("Ui_Portraits_02", hall.m_headSprite.spriteName);
		// The bubble is parented under the mission button some frames after entry, so the test
		// runs for up to 2 seconds instead of looking once.
		Assert.True(Engine.RunUntil(() => hall.button_Mission.transform.Find("BubbleTaskTips") != null, 2), Log());
		Transform bubble = hall.button_Mission.transform.Find("BubbleTaskTips");
		Assert.Equal("来领取任务吧!", bubble.GetComponent<UI_BublleTaskTips>().label_Descript.text);
	}

	[Fact]
	public void DailyRewardShowsTheSevenDaysAndTheClaimSends406()
	{
		EnterHall(rewardTaken: false);

		// The board is found by type because it is instantiated at runtime under a name the test
		// does not set.
		TodayReword board = Object.FindObjectOfType(typeof(TodayReword)) as TodayReword;
		Assert.True(board != null, Log());
		string[] days = board.rewordPoints.Select(p => p.transform.Find("Label").GetComponent<UILabel>().text).ToArray();
		// The seven day labels are read in rewordPoints order, so this also checks the order of
		// the days.
		Assert.Equal(new[] { "100X", "100X", "300X", "200X", "500X", "300X", "700X" }, days);
		Assert.Equal(new[] { 4, 2 }, new[] { board.rewordPoints[0].transform.childCount, board.rewordPoints[1].transform.childCount });
		Assert.Null(GlobalController.animalDailyActive);

		// The click path is built from the board's runtime name, with Button_Get as its child, as
		// HallScreens.EntryPrefabs made it.
		Click(board.name + "/Button_Get");
		Assert.True(server.WaitFor("4", "406", 2000));
		Engine.Run(0.2f);
		UI_TodayRewordConfirm confirm = Object.FindObjectOfType(typeof(UI_TodayRewordConfirm)) as UI_TodayRewordConfirm;
		Assert.True(confirm != null, Log());
		Assert.Equal("100X", confirm.m_productPos.transform.GetChild(0).Find("Label").GetComponent<UILabel>().text);
		// The local still holds the reference, so Assert.Null would fail. Only
		// UnityEngine.Object's overloaded == can report the destroyed board as null after the
		// claim.
		Assert.True(board == null);
	}

	/// <summary>
	/// Grade 2 never shows the hint. Grade 3 shows it, unless the 1_shop key is already in
	/// PlayerPrefs.
	/// </summary>
	[Theory]
	[InlineData(2, false, false)]
	[InlineData(3, false, true)]
	[InlineData(3, true, false)]	// the shop was opened once
	public void ShopHintShowsFromGradeThreeUntilTheShopIsOpened(int grade, bool shopSeen, bool shown)
	{
		// The key has to be saved before entering, because the hint is decided while the hall is
		// entered.
		if (shopSeen) PlayerPrefs.SetInt("1_shop", 1);
		Grade(grade);
		HallManager hall = EnterHall();	// reward already taken: no board

		Assert.Equal(shown, hall.m_shopMention.activeSelf);
		Assert.Null(Object.FindObjectOfType(typeof(TodayReword)));
	}

	/// <summary>Enters the hall at the grade (daily reward taken), builds the character ring and clicks character i.</summary>
	HallPlayerSelect[] PickCharacter(int grade, int i)
	{
		Grade(grade);
		EnterHall();
		HallPlayerSelect[] players = CharacterRing();
		Engine.Run(0.1f);
		// Every physics ray now hits character i's collider, so the press lands on that character
		// whatever its position on screen. The button is held for exactly one engine step, then
		// released.
		Physics.CastHit = ray => players[i].collider;
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		return players;
	}

	[Fact]
	public void ChoosingACharacterSends109AndTheReplySetsTheEquipPlan()
	{
		// The reply is set before the click. The game's 109 request is answered with 2, and the
		// equip plan the test waits for comes from that value.
		server.SetReply("1", "109", "2");
		HallPlayerSelect[] players = PickCharacter(40, 2);

		Assert.True(server.WaitFor("1", "109", 2000), Log());
		Assert.Equal(new[] { "2" }, server.Received.Last(r => r.Action == "109").Args);
		// Both the sent index and the equip plan id are 2 here, so the test also checks that the
		// reply, not only the click, sets currEPId.
		Assert.True(Engine.RunUntil(() => cls_PlayerData.GetPlayerData().GetMyAnimal().currEPId == 2, 2), Log());
		Assert.Equal(2, cls_PlayerData.currentChoicePlayer);
		// Only the chosen character carries the light effect, and the camera starts turning toward
		// it.
		Assert.Null(players[0].transform.Find("E_Panda_Light_01"));
		Assert.NotNull(players[2].transform.Find("E_Panda_Light_01"));
		Assert.True(Camera.main.GetComponent<RotationCameraTest>().GetIsTween());
	}

	[Fact]
	public void ALockedCharacterShowsItsLevelAndIsNotChosen()
	{
		// Grade 39 is one below the 40 that character 2 needs. The test expects the lock text and
		// no 109 request, so currentChoicePlayer keeps the 0 set in the constructor.
		HallPlayerSelect[] players = PickCharacter(39, 2);
		Engine.Run(0.2f);

		Assert.Equal("40级解锁", players[2].transform.Find("name/LabelName").GetComponent<UILabel>().text);
		Assert.Equal("水管工套装", players[2].transform.Find("name/PropName").GetComponent<UILabel>().text);
		// An unlocked character's name label stays empty.
		Assert.Equal("", players[1].transform.Find("name/LabelName").GetComponent<UILabel>().text);
		Assert.DoesNotContain(server.Received, r => r.Action == "109");
		Assert.Equal(0, cls_PlayerData.currentChoicePlayer);
	}

	// ---------------------------------------------------------------- missions

	/// <summary>Opens the mission screen from the hall with the given 2/201 replies (none: the data's) and runs until it has a chapter view.</summary>
	HallMissionManager OpenMissions(params string[] myMissions)
	{
		// Without arguments the server answers 2/201 from its data. Otherwise the given replies
		// are served.
		if (myMissions.Length > 0) server.SetReply("2", "201", myMissions);
		HallManager hall = EnterHall();
		MissionScreen();
		hall.MissionListShow();
		HallMissionManager missions = null;
		// missions is assigned inside the lambda, so it holds the manager found on the last check.
		// The screen counts as open once it shows either a chapter name or at least one row.
		Assert.True(Engine.RunUntil(() => (missions = HallMissionManager.GetThis()) != null
			&& (missions.label_ChapaterName.text != "" || Rows(missions).Length > 0), 3), Log());
		return missions;
	}

	/// <summary>Runs until the game has sent module/action (true), or for the given seconds (false).</summary>
	bool Sent(string action, float seconds = 1)
	{
		// Matches the action alone, whatever the module. A false result means the engine ran the
		// whole time with no such request, which the tests use to prove nothing was sent.
		return Engine.RunUntil(() => server.Received.Any(r => r.Action == action), seconds);
	}

	static MissionItem[] Rows(HallMissionManager missions)
	{
		return missions.Panel_MissionList.GetComponentsInChildren<MissionItem>();
	}

	[Fact]
	public void MissionScreenDownloadsTheListAndShowsTheChapter()
	{
		HallMissionManager missions = OpenMissions();

		// Opening the screen asks for the list (202) and saves it as "mission" in the data folder.
		// The first 201 request carries 4.
		Assert.Contains(server.Received, r => r.Action == "202");
		Assert.True(File.Exists(Path.Combine(dataFolder, "mission")));
		Assert.Equal(new[] { "4" }, server.Received.First(r => r.Action == "201").Args);
		Assert.Equal("Chapter 1", missions.label_ChapaterName.text);
		MissionItem row = Assert.Single(Rows(missions));
		Assert.Equal("Play a single-player level", row.m_MissionContent.GetComponent<UILabel>().text);
		Assert.Equal("已接受", row.label_MissionStatus.text);
		Assert.Equal("经验：20\n金钱：50", row.m_MissionReward1.GetComponent<UILabel>().text);
		Assert.True(row.m_MissionGo.activeSelf);
	}

	[Theory]
	[InlineData(0, "Chapter 1")]	// stale list: downloaded again
	[InlineData(1, "Old chapter")]	// current list: kept
	public void MissionListIsDownloadedOnlyWhenItsVersionDiffers(int localVersion, string chapter)
	{
		// Builds a local list from the server's file, with its version set to localVersion and its
		// chapter renamed. Version 0 differs from the server's 1, so the list is fetched again and
		// "Chapter 1" shows. Version 1 matches, so the local "Old chapter" is kept.
		string local = File.ReadAllText(Path.Combine(server.DataDir, "files", "mission_9000.txt"))
			.Replace("\"version\": 1", "\"version\": " + localVersion).Replace("Chapter 1|", "Old chapter|");
		File.WriteAllText(Path.Combine(dataFolder, "mission"), local);

		HallMissionManager missions = OpenMissions();

		Assert.Equal(chapter, missions.label_ChapaterName.text);
	}

	[Theory]
	[InlineData("208", 800003, true)]	// 开启章节成功
	[InlineData("208", 800001, false)]	// 任务不存在
	[InlineData("207", 800004, true)]	// 接任务成功
	[InlineData("207", 800002, false)]	// 任务状态错误
	public void OpeningAChapterOrAcceptingAMissionRefreshesTheListOnSuccess(string action, int ret, bool refreshed)
	{
		// For 208, mission 1 is in state 3, which shows the begin-chapter panel. For 207, mission
		// 2 in state 4 is listed first as not accepted. Clearing the received requests makes the
		// later Sent("201") see only requests made after the click.
		HallMissionManager missions = OpenMissions(action == "208" ? "{\"list\":[{\"mId\":1,\"s\":3}]}" : "{\"list\":[{\"mId\":1,\"s\":0},{\"mId\":2,\"s\":4}]}");
		server.SetReply("2", action, "{\"mId\":1,\"ret\":" + ret + "}");
		server.ClearReceived();

		if (action == "208")
		{
			Assert.True(missions.go_BeginChapter.activeSelf);
			Assert.Equal("A panda's first day", missions.label_BeginDescipt.text);
			Click("UI_Hall_Mission/Button_OpenChapter");
		}
		else
		{
			Assert.Equal("未接受", Rows(missions)[0].label_MissionStatus.text);
			Rows(missions)[0].button_MissionRecieve.SendMessage("OnClick");
		}
		Assert.True(server.WaitFor("2", action, 2000));
		// The chapter request names mission 1. The accept request names mission 2, the first row.
		Assert.Equal(new[] { action == "208" ? "1" : "2" }, server.Received.First(r => r.Action == action).Args);
		// Only the success codes 800003 and 800004 are expected to ask for the list again.
		Assert.Equal(refreshed, Sent("201"));
	}

	[Theory]
	[InlineData(800000, "[box] 领取成功 经验：20\n金钱：50\n")]	// 任务完成成功
	[InlineData(800002, "")]	// 任务完成_未达成
	public void ClaimingAFinishedMissionShowsItsReward(int ret, string shown)
	{
		// Mission 2 in state 1 shows as finished in the first row. Its 203 reply decides whether a
		// reward box opens.
		HallMissionManager missions = OpenMissions("{\"list\":[{\"mId\":1,\"s\":0},{\"mId\":2,\"s\":1}]}");
		server.SetReply("2", "203", "{\"mId\":2,\"ret\":" + ret + "}");
		MissionItem row = Rows(missions)[0];
		Assert.Equal("已完成", row.label_MissionStatus.text);

		row.m_MissionGet.SendMessage("OnClick");
		Assert.True(server.WaitFor("2", "203", 2000));
		// The result of this RunUntil is not asserted, because on failure no box appears and the
		// wait simply runs out after 1 second.
		Engine.RunUntil(() => Shown() != "", 1);

		Assert.Equal(new[] { "2" }, server.Received.First(r => r.Action == "203").Args);
		Assert.Equal(shown, Shown());
		Assert.Equal(ret == 800000, row.m_SpriteDone.activeSelf);
	}

	[Fact]
	public void ClaimingAFinishedChapterShowsTheRewardPanelThenTheList()
	{
		// Mission 1 in state 1 shows the finish-chapter panel instead of rows.
		HallMissionManager missions = OpenMissions("{\"list\":[{\"mId\":1,\"s\":1}]}");
		server.SetReply("2", "203", "{\"mId\":1,\"ret\":800000}");
		Assert.True(missions.go_FinishChapter.activeSelf);
		server.ClearReceived();

		Click("UI_Hall_Mission/Button_GetChapterReward");
		Assert.True(server.WaitFor("2", "203", 2000));
		Assert.True(Engine.RunUntil(() => Shown() != "", 2), Log());
		Assert.Equal("[box]  领奖成功！\n", Shown());
		Assert.Equal("+100经验", missions.label_FinishChapter2Exp.text);
		Assert.Equal("+ 200", missions.label_FinishChapter2Money.text);

		UI_SystemMessgeBox box = (UI_SystemMessgeBox)Object.FindObjectOfType(typeof(UI_SystemMessgeBox));
		// Pressing OK on the system box shows the second finish panel. The list is not asked for
		// at 2.9 seconds but is asked for within the next second.
		box.transform.Find("Button_OK").SendMessage("OnClick");
		Engine.Step();
		Assert.True(missions.go_FinishChapter2.activeSelf);
		Engine.Run(2.9f);
		Assert.DoesNotContain(server.Received, r => r.Action == "201");
		Assert.True(Sent("201"));
	}

	[Fact]
	public void AchievementTabListsTheAchievementsAndHidesEndedChapterMissions()
	{
		HallMissionManager missions = OpenMissions();
		// The new 201 reply is set after the screen opened, so only the achievement tab's request
		// gets it. In that reply both missions are in state 2.
		server.SetReply("2", "201", "{\"list\":[{\"mId\":3,\"s\":2},{\"mId\":2,\"s\":2}]}");
		server.ClearReceived();

		missions.Achievement.SendMessage("OnClick");
		Assert.True(Engine.RunUntil(() => Rows(missions).Any(r => r.m_MissionContent.GetComponent<UILabel>().text == "Log in for the first time"), 2), Log());
		Engine.Step();

		// The achievement tab asks with 3. Of the two listed missions, only the one shown ("Log in
		// for the first time") stays in a single row, marked done.
		Assert.Equal(new[] { "3" }, server.Received.First(r => r.Action == "201").Args);
		MissionItem row = Assert.Single(Rows(missions));
		Assert.True(row.m_SpriteDone.activeSelf);
	}

	[Theory]
	[InlineData(1, "UI_Hall_GameBegin")]
	[InlineData(14, "10/1004 4")]
	[InlineData(31, "SinglePlay Level_1")]
	public void AMissionsGoLinkTakesThePlayerToItsTarget(int link, string target)
	{
		string file = File.ReadAllText(Path.Combine(server.DataDir, "files", "mission_9000.txt"));
		// The regex keeps the captured prefix through ${1} and replaces only the 1 after the
		// "pic": 2 entry's "link": key. For example, link 14 gives "link": 14. SetFile makes the
		// server serve the changed list.
		server.SetFile("mission_9000.txt", Regex.Replace(file, "(\"pic\": 2,\\s*\"link\": )1", "${1}" + link));
		HallMissionManager missions = OpenMissions();
		server.ClearReceived();

		Rows(missions)[0].m_MissionGo.SendMessage("OnClick");

		// Checks the three outcomes in order: the begin screen open with the mission screen
		// destroyed, then a loaded SinglePlay level, then the module 10 requests. Returning a
		// string lets a failed assert print what happened instead.
		string Outcome() => GameObject.Find("UI_Hall_GameBegin") != null && missions == null ? "UI_Hall_GameBegin"
			: Application.loadedLevelName == "SinglePlay" ? "SinglePlay " + GlobalController.GetThis().GetLoadLevelName()
			: string.Join(";", server.Received.Where(r => r.Module == "10").Select(r => "10/" + r.Action + " " + string.Join(",", r.Args)));
		Assert.True(Engine.RunUntil(() => Outcome() == target, 2), Outcome());
	}

	// ---------------------------------------------------------------- teaching mode

	[Theory]
	[InlineData(0, "SinglePlay")]	// Level_91
	[InlineData(2, "hall")]	// Level_95 is not started
	public void TutorialTabListsTheLessonsAndStartsTheChosenOne(int row, string scene)
	{
		// Status [1,0,0,0,0] marks only the first lesson as done, which the check marks below
		// expect.
		File.WriteAllText(Path.Combine(dataFolder, "TechingConfig.ini"), "{\"status\":[1,0,0,0,0]}");
		HallMissionManager missions = OpenMissions();

		missions.TechMission.SendMessage("OnClick");
		Engine.Step();
		Item_TeachingMode[] lessons = missions.Panel_MissionList.GetComponentsInChildren<Item_TeachingMode>();
		Assert.Equal(new[] { "Move", "Tilt", "Stack" }, lessons.Select(l => l.go_Item1.GetComponent<UILabel>().text));
		Assert.Equal(new[] { true, false, false }, lessons.Select(l => l.go_CheckStatus.activeSelf));

		// Row 0 (Level_91) loads SinglePlay with that level. Row 2 (Level_95) leaves the scene on
		// hall.
		lessons[row].transform.Find("Button_Begin").SendMessage("OnClick");
		Engine.Step();

		Assert.Equal(scene, Application.loadedLevelName);
		if (scene == "SinglePlay") Assert.Equal("Level_91", GlobalController.GetThis().GetLoadLevelName());
	}

	// ---------------------------------------------------------------- leaderboard

	[Fact]
	public void LeaderboardTabsAskForTheirRankingOnceAndShowTheRows()
	{
		HallManager hall = EnterHall();
		LeaderboardScreen();
		hall.SendMessage("ShowLeaderboard");
		Assert.True(Sent("1101"), Log());
		UI_LeaderBoard board = UI_LeaderBoard.Get_UI_Leaderboard();
		Assert.True(Engine.RunUntil(() => board.label_LeaderBoardName.text != "", 2), Log());
		Assert.Equal(RankType.strRank[0], board.label_LeaderBoardName.text);
		// This reply serves the second tab. Its rows are Bear with f 0 and Fox with f 1.
		server.SetReply("11", "1101", "{\"t\":1,\"ut\":\"1\",\"list\":[{\"id\":7,\"name\":\"Bear\",\"ac\":\"bear\",\"h\":2,\"value\":900,\"f\":0},"
			+ "{\"id\":8,\"name\":\"Fox\",\"ac\":\"fox\",\"h\":3,\"value\":800,\"f\":1}]}");

		board.checkboxGO[1].SendMessage("OnClick");
		Assert.True(Engine.RunUntil(() => board.label_LeaderBoardName.text == "游戏币持有量", 2), Log());
		Engine.Step();
		LeaderBoardItem[] rows = board.gridGO.GetComponentsInChildren<LeaderBoardItem>();
		Assert.Equal(new[] { "1 Bear 900", "2 Fox 800" }, rows.Select(r => r.label_Rank.text + " " + r.label_Name.text + " " + r.label_Score.text));
		// The test expects the add-friend button to be present on Fox's row only.
		Assert.Equal(new[] { false, true }, rows.Select(r => r.addFriendButton != null));

		board.checkboxGO[0].SendMessage("OnClick");
		Engine.Step();
		Assert.Equal(RankType.strRank[0], board.label_LeaderBoardName.text);
		// Going back to tab 0 sends nothing new. Only the first request of each tab, 0 and 1, is
		// ever sent.
		Assert.Equal(new[] { new[] { "0" }, new[] { "1" } }, server.Received.Where(r => r.Action == "1101").Select(r => r.Args));

		board.checkboxGO[1].SendMessage("OnClick");
		Engine.Step();
		// Fox's add-friend opens the friend menu, filled with his name and the portrait expected
		// for his h value of 3.
		board.gridGO.GetComponentsInChildren<LeaderBoardItem>()[1].addFriendButton.SendMessage("OnClick");
		FriendInfoManager menu = (FriendInfoManager)Object.FindObjectOfType(typeof(FriendInfoManager));
		Assert.Equal("Fox", menu.m_NameLabel.GetComponent<UILabel>().text);
		Assert.Equal("Ui_Portraits_04", menu.headimage.spriteName);
	}

	// ---------------------------------------------------------------- star challenges

	[Fact]
	public void FootballShowsThreeChallengesKeptUnderItsNameAndJoinsAFourPlayerRoom()
	{
		EnterHall();
		ChallengeScreen();

		// Opens the dialog for Level_3 with false. The three texts come from HallScreens' star
		// info with base 5, and they are saved in PlayerPrefs under the game's name.
		UI_Challenge.ShowChallenge("Level_3", false);
		Engine.Step();

		UI_Challenge dialog = (UI_Challenge)Object.FindObjectOfType(typeof(UI_Challenge));
		Assert.True(dialog != null, Log());
		Assert.Equal("足球迷", dialog.lable_gamename.text);
		Assert.Equal(new[] { "一局游戏内叠加汉堡个数达到5次", "一局游戏内连续吃汉堡达到5次", "一局游戏内连续撞击次数达到5次" }, dialog.labelChallenge.Select(l => l.text));
		Assert.Equal("一局游戏内叠加汉堡个数5次", dialog.label_challengeInfo.text);
		Assert.Contains("星级事件_连续撞击次数", PlayerPrefs.GetString("足球迷"));

		dialog.checkboxGO[2].SendMessage("OnClick");
		Assert.Equal("一局游戏内连续撞击次数5次", dialog.label_challengeInfo.text);
		Click(dialog.name + "/Button_OK");
		// OK asks for a room with the level and 4.
		Assert.True(server.WaitFor("7", "701", 2000), Log());
		Assert.Equal(new[] { "Level_3", "4" }, server.Received.First(r => r.Action == "701").Args);
	}

	[Fact]
	public void SavedChallengesAreShownFromTheSavedIndexWithTheirTargets()
	{
		// A saved state under 采汉堡 with i_index 3. The rows are shown from the fourth event and
		// wrap around to the first: 躲避, 总积分, then 连续吃汉堡. The expected prefixes follow targetType
		// and targetLevel: type 1 with level 2 gives 60秒内, type 2 with level 1 gives 30秒内, and
		// type 0 gives 一局游戏内.
		PlayerPrefs.SetString("采汉堡", "{\"i_index\":3,\"challegeState\":{"
			+ "\"星级事件_连续吃汉堡\":{\"str_Event\":\"星级事件_连续吃汉堡\",\"targetType\":2,\"targetLevel\":1,\"targetCount\":7,\"i_CountNum\":0},"
			+ "\"星级事件_叠加汉堡个数\":{\"str_Event\":\"星级事件_叠加汉堡个数\",\"targetType\":0,\"targetLevel\":0,\"targetCount\":5,\"i_CountNum\":0},"
			+ "\"星级事件_拾取道具总数\":{\"str_Event\":\"星级事件_拾取道具总数\",\"targetType\":0,\"targetLevel\":0,\"targetCount\":5,\"i_CountNum\":0},"
			+ "\"星级事件_躲避老鼠蝙蝠总数\":{\"str_Event\":\"星级事件_躲避老鼠蝙蝠总数\",\"targetType\":1,\"targetLevel\":2,\"targetCount\":9,\"i_CountNum\":0},"
			+ "\"星级事件_总积分\":{\"str_Event\":\"星级事件_总积分\",\"targetType\":0,\"targetLevel\":0,\"targetCount\":5,\"i_CountNum\":0}}}");
		EnterHall();
		ChallengeScreen();

		UI_Challenge.ShowChallenge("Level_10", true);
		Engine.Step();

		UI_Challenge dialog = (UI_Challenge)Object.FindObjectOfType(typeof(UI_Challenge));
		Assert.Equal(new[] { "60秒内躲避老鼠蝙蝠总数达到9次", "一局游戏内总积分达到5次", "30秒内连续吃汉堡达到7次" }, dialog.labelChallenge.Select(l => l.text));
		Assert.Equal("60秒内躲避老鼠蝙蝠总数9次", dialog.label_challengeInfo.text);
		Click(dialog.name + "/Button_OK");
		Engine.Step();
		// With true, OK loads SinglePlay instead of sending 701.
		Assert.Equal("SinglePlay", Application.loadedLevelName);
	}

	// ---------------------------------------------------------------- hall guide

	static string GuidePanel(HallManager hall)
	{
		// The name of the newest panel under the guide manager's anchor, or null when it has none.
		Transform anchor = hall.GetComponent<UI_HallNewGuideManager>().go_Anchor.transform;
		return anchor.childCount > 0 ? anchor.GetChild(anchor.childCount - 1).name : null;
	}

	[Fact]
	public void FirstEntryShowsGuideStepZeroAndATapMovesToStepOne()
	{
		GuidePanels();
		HallManager hall = EnterHall(guide: true);
		UI_HallNewGuideManager guide = hall.GetComponent<UI_HallNewGuideManager>();

		Assert.Equal("Panel_NewGuideStep0(Clone)", GuidePanel(hall));
		// During step zero all four hall buttons are hidden, the step is already 1, and no 210 is
		// sent.
		Assert.Equal(new[] { false, false, false, false }, new[] { guide.button_Mission, guide.button_Ranking, guide.button_Setting, guide.button_Mall }.Select(b => b.activeSelf));
		Assert.Equal(1, GlobalController.m_CurrentGameSettings.i_NewGuideStep);
		Assert.DoesNotContain(server.Received, r => r.Action == "210");

		// The first tap is expected to be ignored. After 1.1 seconds the same tap moves to step
		// one and step 2.
		Click("HallManager/go_Anchor/Panel_NewGuideStep0(Clone)/Tap");	// too early: ignored
		Engine.Run(1.1f);
		Click("HallManager/go_Anchor/Panel_NewGuideStep0(Clone)/Tap");
		Engine.Step();
		Assert.Equal("Panel_NewGuideStep1(Clone)", GuidePanel(hall));
		Assert.Equal(2, GlobalController.m_CurrentGameSettings.i_NewGuideStep);
	}

	[Theory]
	[InlineData("\"b_CollectCoinFristIn\":true", "Panel_NewGuideStep_MissionButton(Clone)", "b_BackToHallFrist", 11)]
	[InlineData("\"b_BackToHallFrist\":true,\"b_DieDieLeFristDone\":true", "Panel_ShowPlayerGetDieDieLeReward(Clone)", "b_DieDieLeShowGetReward", 31)]
	public void GuideProgressFlagsShowTheirStepOnceAndAreSaved(string flags, string panel, string savedFlag, int nextStep)
	{
		// Each flag set skips the early steps. The hall shows its own panel, jumps to step 11 or
		// 31 and writes the next flag to TechingConfig.ini.
		File.WriteAllText(Path.Combine(dataFolder, "TechingConfig.ini"), "{\"status\":[0,0,0,0,0]," + flags + "}");
		GuidePanels();
		HallManager hall = EnterHall(guide: true, step: 5);

		Assert.Equal(panel, GuidePanel(hall));
		Assert.True(hall.button_Mission.activeSelf);
		Assert.Equal(nextStep, GlobalController.m_CurrentGameSettings.i_NewGuideStep);
		Assert.Contains("\"" + savedFlag + "\":true", File.ReadAllText(Path.Combine(dataFolder, "TechingConfig.ini")));
	}

	[Fact]
	public void FriendGuideStepsFollowTheChatAndFriendScreensToTheEnd()
	{
		HallManager hall = EnterHall(guide: true, step: 60);
		TalkingManager talking = TalkingManager.GetTalkingManager();
		talking.m_pageGO = new[] { new GameObject("Page0"), new GameObject("Page1"), new GameObject("Page2") };
		Host.Scenes.Wire(Host.Scenes.Prefab("Prefabs/Talking/friendInfoUI1").AddComponent<FriendInfoManager>());
		// Prefers the newest panel under the chat screen's anchor and falls back to the hall's
		// guide anchor.
		string Panel() => GameObject.Find("UI_talking/Camera/Anchor") is GameObject a && a.transform.childCount > 0 ? a.transform.GetChild(a.transform.childCount - 1).name : GuidePanel(hall);

		hall.InitGameHall();	// back in the hall at step 60
		Assert.Equal("Panel_NewGuideStep_ForceInChat", Panel());
		talking.ShowWorldTalkingUI();
		Assert.Equal("Panel_NewGuideStep_ForceInFriend", Panel());
		talking.ShowFriendUI();
		Assert.Equal("Panel_NewGuideStep_ForceInAddFriend", Panel());
		talking.SendMessage("ShowIntroduceFriendPage");
		Assert.Equal("Panel_NewGuideStep_ForceToClickAFriend", Panel());
		talking.ShowUserInfoUI(new MSG_RoomFriendInfo { fName = "Fox", fAccount = "fox" }, 1);
		Assert.Equal("Panel_NewGuideStep_ForceToClickAddFriend", Panel());
		// Adding the friend ends the guide. b_NewPlayerMention is saved as false, 3/302 goes out
		// with fox and 0, and the lock is taken as GameTest.Log takes it, so that no Error line is
		// logged on the way.
		talking.GetComponentInChildren<FriendInfoManager>().SendMessage("CallBackAddFriend");
		Engine.Step();

		Assert.False(GlobalController.m_CurrentGameSettings.b_NewPlayerMention);
		Assert.Contains("\"b_NewPlayerMention\":false", File.ReadAllText(Path.Combine(dataFolder, "GameSetting.ini")));
		Assert.True(server.WaitFor("3", "302", 2000));
		Assert.Equal(new[] { "fox", "0" }, server.Received.First(r => r.Action == "302").Args);
		lock (Engine.Logs) Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}
}
