// Hall jobs (issue 9): entering the hall, choosing a character, the daily reward, missions, the
// leaderboard, star challenges, the hall guide and the teaching mode.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static HallScreens;

public class HallTests : GameTest
{
	public HallTests()
	{
		cls_PlayerData.currentChoicePlayer = cls_PlayerData.lastChoicePlayer = 0;
		HallManager.i_HallGameMode = 0;
		GlobalController.animalDailyActive = null;
	}

	/// <summary>Logs in as guest with the guide on or off (saved settings) and the entry prefabs built.</summary>
	HallManager EnterHall(bool guide = false, int step = 0)
	{
		Settings(dataFolder, guide, step);
		EntryPrefabs();
		return LoginAsGuest();
	}

	/// <summary>The 6/601 profile with another grade.</summary>
	void Grade(int grade)
	{
		string profile = File.ReadLines(Path.Combine(server.DataDir, "replies", "6_601.txt")).Last();
		server.SetReply("6", "601", profile.Replace("\"grade\":1,", "\"grade\":" + grade + ","));
	}

	[Fact]
	public void EnteringTheHallShowsTheProfileAndTheMissionBubble()
	{
		HallManager hall = EnterHall();

		Assert.Equal("Panda", hall.m_nickName.GetComponent<UILabel>().text);
		Assert.Equal("1000", hall.m_Gold.GetComponent<UILabel>().text);
		Assert.Equal("100", hall.m_Money.GetComponent<UILabel>().text);
		Assert.Equal("1", hall.m_level.GetComponent<UILabel>().text);
		Assert.Equal("Ui_Portraits_02", hall.m_headSprite.spriteName);
		Assert.True(Engine.RunUntil(() => hall.button_Mission.transform.Find("BubbleTaskTips") != null, 2), Log());
		Transform bubble = hall.button_Mission.transform.Find("BubbleTaskTips");
		Assert.Equal("来领取任务吧!", bubble.GetComponent<UI_BublleTaskTips>().label_Descript.text);
	}

	[Fact]
	public void DailyRewardShowsTheSevenDaysAndTheClaimSends406()
	{
		EnterHall();

		TodayReword board = Object.FindObjectOfType(typeof(TodayReword)) as TodayReword;
		Assert.True(board != null, Log());
		string[] days = board.rewordPoints.Select(p => p.transform.Find("Label").GetComponent<UILabel>().text).ToArray();
		Assert.Equal(new[] { "100X", "100X", "300X", "200X", "500X", "300X", "700X" }, days);
		Assert.Equal(new[] { 4, 2 }, new[] { board.rewordPoints[0].transform.childCount, board.rewordPoints[1].transform.childCount });
		Assert.Null(GlobalController.animalDailyActive);

		Click(board.name + "/Button_Get");
		Assert.NotNull(server.WaitFor("4", "406", 2000));
		Engine.Run(0.2f);
		UI_TodayRewordConfirm confirm = Object.FindObjectOfType(typeof(UI_TodayRewordConfirm)) as UI_TodayRewordConfirm;
		Assert.True(confirm != null, Log());
		Assert.Equal("100X", confirm.m_productPos.transform.GetChild(0).Find("Label").GetComponent<UILabel>().text);
		Assert.True(board == null);
	}

	/// <summary>Enters the hall at the grade (daily reward taken), builds the character ring and clicks character i.</summary>
	HallPlayerSelect[] PickCharacter(int grade, int i)
	{
		server.SetReply("4", "405", "{\"isReward\":1,\"cDays\":1,\"rList\":[]}");
		Grade(grade);
		EnterHall();
		HallPlayerSelect[] players = CharacterRing();
		Engine.Run(0.1f);
		Physics.CastHit = ray => players[i].collider;
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		return players;
	}

	[Fact]
	public void ChoosingACharacterSends109AndTheReplySetsTheEquipPlan()
	{
		server.SetReply("1", "109", "2");
		HallPlayerSelect[] players = PickCharacter(40, 2);

		Assert.True(server.WaitFor("1", "109", 2000), Log());
		Assert.Equal(new[] { "2" }, server.Received.Last(r => r.Action == "109").Args);
		Assert.True(Engine.RunUntil(() => cls_PlayerData.GetPlayerData().GetMyAnimal().currEPId == 2, 2), Log());
		Assert.Equal(2, cls_PlayerData.currentChoicePlayer);
		Assert.Null(players[0].transform.Find("E_Panda_Light_01"));
		Assert.NotNull(players[2].transform.Find("E_Panda_Light_01"));
		Assert.True(Camera.main.GetComponent<RotationCameraTest>().GetIsTween());
	}

	[Fact]
	public void ALockedCharacterShowsItsLevelAndIsNotChosen()
	{
		HallPlayerSelect[] players = PickCharacter(39, 2);
		Engine.Run(0.2f);

		Assert.Equal("40级解锁", players[2].transform.Find("name/LabelName").GetComponent<UILabel>().text);
		Assert.Equal("水管工套装", players[2].transform.Find("name/PropName").GetComponent<UILabel>().text);
		Assert.Equal("", players[1].transform.Find("name/LabelName").GetComponent<UILabel>().text);
		Assert.DoesNotContain(server.Received, r => r.Action == "109");
		Assert.Equal(0, cls_PlayerData.currentChoicePlayer);
	}
}
