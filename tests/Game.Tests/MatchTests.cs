/*
 * Drives a running match through its server messages: each test enters a room, feeds the client
 * messages by module and action code (Deliver, Deliver8, server.Push) and checks the scene, the
 * players, the HUD and the requests the client sent back (Sent). Time moves only through
 * Engine.Step and Engine.Run, so an assertion after a Run sees every timer that ran out within
 * that span. Many tests check two steps: a local event (a pickup, a touch, a click) makes the
 * client send a request, and only the server's echo of it changes the scene. Me and Bear are the
 * two players the tests act on; the asserted ids show Me as 10001 and Bear as 10002.
 */
using System.Linq;
using System.Threading;
using JsonFx.Json;
using UnityEngine;
using Xunit;

public class MatchTests : MatchTest
{
	// ---------------------------------------------------------------- 1. enter and spawn

	[Fact]
	public void RoomStartLoadsTheLevelAndSpawnsEveryPlayer()
	{
		OpenRoom("Level_4");
		// The room countdown starts at 3; after 0.6 s, 2.4 s are left and the label shows "2".
		Deliver("7", "709", "{\"timeLeft\":3}");
		Engine.Run(0.6f);
		Assert.Equal("2", Text(GameObject.Find("PlayerRoomManager/CountTime")));

		StartMatch(1, Role(Me, "guest", "Panda", 0, 0), Role(Bear, "bear", "Bear", 3, 5));
		Assert.Equal("MultiPlay", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("SceneObjects/Ground"));
		Assert.Equal("Panda", P(Me).m_NameLabelGO.GetComponent<UILabel>().text);
		// Another player's name label gets this colour, and only my own player gets a foot ring.
		Assert.Equal(new Color(0, 0.65f, 1), P(Bear).m_NameLabelGO.GetComponent<UILabel>().color);
		Assert.NotNull(P(Me).m_footRing);
		Assert.Null(P(Bear).m_footRing);

		// A player who joins after the start comes in through 8/810 and is spawned under his
		// account name, which the lookup below relies on.
		Deliver("8", "810", Role(10003, "cat", "Cat", 5, 2));
		Assert.Equal("Cat", GameObject.Find("cat/LabelName").GetComponent<UILabel>().text);
		// Both values come from the level's config once the match scene is loaded; the reborn time
		// of 10 is the wait the hole test below runs through.
		Assert.Equal(10, LevelManager.GetCameConfig().rebornTime);
		Assert.Equal(20, LevelManager.GetFoodScore(131));
	}

	// ---------------------------------------------------------------- 2. movement sync

	[Fact]
	public void MyDirectionChangeIsSentAtOnceThenEveryHalfSecond()
	{
		Enter();
		server.ClearReceived();
		// V is pressed once to switch to the keyboard before W can steer.
		Input.PressKey(KeyCode.V);	// the keyboard control
		Engine.Step();
		Input.SetKey(KeyCode.W, true);
		Engine.Step();
		// Field 5 of the %-separated args carries the direction, 3, the same op that turns Bear to
		// Control_上 when delivered below.
		Assert.Equal("3", Sent("802").Single().Split('%')[5]);
		// After the first send, 1.01 s covers two half-second resends, so three 802s in all.
		Engine.Run(1.01f);
		Assert.Equal(3, Sent("802").Length);
	}

	[Fact]
	public void HoldingVSwitchesToTheKeyboardOnce()
	{
		Enter();
		Input.SetKey(KeyCode.V, true);
		Engine.Step();
		// V is held across two frames; the switch must toggle once only, since a second toggle
		// would undo it and W would not give Control_上.
		Engine.Step();
		Input.SetKey(KeyCode.V, false);
		Input.SetKey(KeyCode.W, true);
		Engine.Step();
		Assert.Equal(enum_CONTROLLER_Direct.Control_上, P(Me).m_CurrentControlDirect);
	}

	[Theory]
	[InlineData(20f, 20f)]	// far: snaps there at once
	[InlineData(4f, 3.04f)]	// near: one frame of 25 towards it, the rest over 0.5 s
	public void AnotherPlayersMoveSnapsWhenFarElseSpreadsOverHalfASecond(float x, float afterOneFrame)
	{
		Enter();
		// The "far" row lands at 20 at once; the "near" row moves only part of the way in the
		// first frame and reaches 4 by the end of the 0.5 s run.
		Deliver8("802", new MSG_GameControl { id = Bear, x = x, z = 0, op = 3, v3 = new Base_Vector3(), s3 = new Base_Vector3() });
		Assert.Equal(afterOneFrame, P(Bear).transform.position.x, 2);
		Assert.Equal(enum_CONTROLLER_Direct.Control_上, P(Bear).m_CurrentControlDirect);
		Engine.Run(0.5f);
		Assert.Equal(x, P(Bear).transform.position.x, 2);

		// A camera angle for Bear turns his level direction; 90 is read back as the y Euler angle.
		Deliver8("813", new MSG_CameraControl { id = Bear, ag = 90 });
		Assert.Equal(90, P(Bear).GetLevelDirection().eulerAngles.y, 1);
	}

	[Fact]
	public void MessagesArrivingTogetherAreAllHandledInTheNextFrame()
	{
		Enter();
		// Push delivers on the server's thread, so both messages may reach the client's queue
		// before the next frame.
		server.Push("8", "813", JsonWriter.Serialize(new MSG_CameraControl { id = Bear, ag = 45 }));
		server.Push("8", "813", JsonWriter.Serialize(new MSG_CameraControl { id = Bear, ag = 90 }));
		// Waits up to about 2000 ms, 1 ms at a time, until both messages are queued, so the single
		// Step below must handle them together.
		for (int i = 0; i < 2000 && Queue().Count < 2; i++) Thread.Sleep(1);
		Engine.Step();
		Assert.Empty(Queue());
		// Both were applied in order, so the later angle, 90, is the one left.
		Assert.Equal(90, P(Bear).GetLevelDirection().eulerAngles.y, 1);
	}

	// ---------------------------------------------------------------- 3. props and buffs

	[Fact]
	public void WingPickedUpSpeedsMeUpWithItsIconUntilItRunsOut()
	{
		Enter();
		// Places a wing with prop index 7; the trailing 1, 1 become its x and z.
		GameObject wing = Place(enum_Prop_ID.prop_Wing, 7, 1, 1);
		Assert.Equal(new Vector3(1, 0, 1), wing.transform.position);
		PickUp(wing, 7);
		// Picking it up sends the prop index, and the prop is destroyed at once.
		Assert.Equal("7", Sent("812").Single());
		Assert.False(wing);
		// The wing raises my factor from 0.5 to 0.75; after its 10 s it falls back to 0.5 and its
		// icon goes.
		Assert.Equal(0.75f, P(Me).f_AccelerationFactor, 3);
		Assert.Equal(new[] { "Ui_Props_Speed_01" }, Icons());
		Engine.Run(10.1f);
		Assert.Equal(0.5f, P(Me).f_AccelerationFactor, 3);
		Assert.Empty(Icons());
	}

	[Fact]
	public void TurtleShellReplacesTheWingOfTheSameGroup()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.prop_Wing, 1), 1);
		PickUp(Place(enum_Prop_ID.prop_TurtleShell, 2), 2);
		// Both props are in one group, so the shell's 0.15 replaces the wing's 0.75 instead of
		// adding to it, and only the shell's icon is left.
		Assert.Equal(0.15f, P(Me).f_AccelerationFactor, 3);
		Assert.Equal(new[] { "Ui_Loading_Icon_Break_Down_02" }, Icons());
	}

	[Fact]
	public void BananaReversesBearsControlForTenSecondsWithNoIconOnMyScreen()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.prop_Banana, 1), 1, Bear);
		Assert.True(P(Bear).b_ObjectiveControl);
		// The buff lands on Bear, so my screen shows no icon for it.
		Assert.Empty(Icons());
		Engine.Run(10.1f);
		Assert.False(P(Bear).b_ObjectiveControl);
	}

	[Fact]
	public void IceFreezesMeThenGivesBackMyMotion()
	{
		Enter();
		// A velocity is set before the freeze so that the test can tell whether it is given back
		// afterwards.
		P(Me).rigidbody.velocity = new Vector3(1, 0, 0);
		PickUp(Place(enum_Prop_ID.prop_Ice, 1), 1);
		Assert.False(P(Me).b_PlayerControl);
		// The mass is raised to 100000 and the velocity zeroed while frozen; after 5 s the mass is
		// 1 again and the saved velocity returns, give or take 0.1 for physics.
		Assert.Equal(100000f, P(Me).rigidbody.mass);
		Assert.Equal(Vector3.zero, P(Me).rigidbody.velocity);
		Assert.Equal(new[] { "Ui_Props_Ice_01" }, Icons());
		Engine.Run(5.05f);
		Assert.True(P(Me).b_PlayerControl);
		Assert.Equal(1f, P(Me).rigidbody.mass);
		Assert.InRange(P(Me).rigidbody.velocity.x, 0.9f, 1f);
	}

	[Fact]
	public void DiamondCoverMakesMeHeavyAndBigForFiveSeconds()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.prop_DiamondCover, 1), 1);
		// For 5 s the mass is 10 and the scale 1.2; afterwards the mass is back to 1 and the scale
		// back to one.
		Assert.Equal(10f, P(Me).rigidbody.mass);
		Assert.Equal(1.2f, P(Me).transform.localScale.x, 3);
		Engine.Run(5.05f);
		Assert.Equal(1f, P(Me).rigidbody.mass);
		Assert.Equal(Vector3.one, P(Me).transform.localScale);
	}

	[Fact]
	public void ShieldVetoesTheGroupsItListsOnly()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.bomb_AuthKit_Sprite_Shield, 1), 1);
		PickUp(Place(enum_Prop_ID.prop_Banana, 2), 2);
		PickUp(Place(enum_Prop_ID.prop_Wing, 3), 3);
		// The shield's list holds the banana's group, so no reversed control; the wing's group is
		// not on it, so its speed icon shows beside the shield's.
		Assert.False(P(Me).b_ObjectiveControl);
		Assert.Equal(new[] { "Ui_Props_Admiralty_01", "Ui_Props_Speed_01" }, Icons().OrderBy(i => i));
	}

	[Fact]
	public void GhostHidesBearFromMeForFifteenSeconds()
	{
		Enter();
		// The body renderer is found before the pickup, because the ghost turns it off for 15 s.
		Renderer body = P(Bear).m_PlayerModel.transform.Find("Ca_Panda_Body_01").renderer;
		PickUp(Place(enum_Prop_ID.bomb_AuthKit_Ghost, 1), 1, Bear);
		Assert.False(body.enabled);
		Engine.Run(15.05f);
		Assert.True(body.enabled);
	}

	[Fact]
	public void ElectricGridShocksWhoTouchesItAnd831DropsHim()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.bomb_AuthKit_Electric_Grid, 1), 1);
		GameObject grid = P(Me).GetComponentInChildren<ElecticGridEffect>().gameObject;
		// Touching the grid only sends 831 with Bear's id; he is knocked down only when the
		// server's 831 echo arrives.
		Touch(grid, P(Bear));
		Assert.Equal(Bear.ToString(), Sent("831").Single());
		Deliver8("831", new GameBuff { aid = Bear, pid = 150 });
		Assert.False(P(Bear).collider.enabled);
		Assert.False(P(Bear).b_PlayerControl);
	}

	[Fact]
	public void EvilDragonFrightensMeWithBothEffectsUntilItEnds()
	{
		Enter();
		// Builds the dragon prefab with the collider and controller it needs, and registers it at
		// prop index 4 so that PickUp can find it.
		GameObject dragon = Bundle("Pr_EvilDragons", typeof(SphereCollider), typeof(EvilDragonsController));
		dragon = (GameObject)Object.Instantiate(dragon);
		dragon.GetComponent<EvilDragonsController>().SetIndex(4);
		level.hash_PropsList[4] = dragon;
		PickUp(dragon, 4);
		// The fear buffer is stored under key 1; its effect has a child, which is destroyed when
		// the buffer ends after 5 s.
		cls_Buffer fear = (cls_Buffer)P(Me).m_BufferManager.hash_Buffer[1];
		Assert.Equal(enum_CharaterBufferType.邪恶龙_恐惧, fear.type);
		Assert.Equal("Pr_EvilDragonFear_Chuanyimichang", fear.go_Effect.transform.GetChild(0).name);
		Assert.Equal("你踩到了邪恶龙？", Text(ui.m_AnnouncementText2));
		GameObject second = fear.go_Effect.transform.GetChild(0).gameObject;
		Engine.Run(5.05f);
		Assert.False(second);
	}

	[Fact]
	public void LightningKnocksMeDown()
	{
		Enter();
		// Gives me three foods first, so the empty list below shows the lightning dropped them.
		P(Me).SyncHamburgEX(3);
		PickUp(Place(enum_Prop_ID.prop_Electric_01, 1), 1);
		Assert.False(P(Me).collider.enabled);
		Assert.False(P(Me).b_PlayerControl);
		Assert.Empty(P(Me).m_FoodsList);
	}

	[Theory]
	[InlineData(2f, "-2.00,0.00,100.00", -3f)]	// pushed, then held to the top speed
	[InlineData(20f, null, 0f)]
	public void BombPushesThoseInRangeThrough832(float at, string sent, float pushed)
	{
		Enter();
		PickUp(Place(enum_Prop_ID.bomb_AuthKit_ConfusingBomb, 1, at), 1, Bear);
		Assert.Equal(sent, Sent("832").SingleOrDefault());
		if (sent != null) Deliver8("832", new BombPower { id = Me, x = -2, z = 0, f = 100 });
		// The delivered push of 100 towards -x leaves a velocity of -3, since speed is held to a
		// top speed of 3, the same limit the hit elf test meets.
		Assert.Equal(pushed, P(Me).rigidbody.velocity.x, 0);
	}

	[Fact]
	public void TimeBombCountsDownThenBlowsMeAway()
	{
		Enter();
		GameObject bomb = Place(enum_Prop_ID.bomb_AuthKit_TimeBomb, 1, 3);
		Engine.Run(1.5f);
		// After 1.5 s the first bomb's label reads "4".
		Assert.Equal("4", bomb.GetComponent<TimeBombController>().LabelTime.text);
		GameObject early = Place(enum_Prop_ID.bomb_AuthKit_TimeBomb, 2, 3);
		Object.Destroy(early);	// taken away before its time, as when the match ends
		Engine.Run(5f);
		// Only the first bomb goes off; Single proves the one destroyed early sent no 832 of its
		// own.
		Assert.False(bomb);
		Assert.Equal("-3.00,0.00,400.00", Sent("832").Single());
	}

	[Fact]
	public void SmokeBlursMyCameraWhenItGoesOffNearMe()
	{
		Enter();
		// Smoke set off by Bear at distance 3 still blurs my camera, for 3 s.
		PickUp(Place(enum_Prop_ID.bomb_AuthKit_Effect_02, 1, 3), 1, Bear);
		Assert.True(Camera.main.GetComponent<BlurEffect>().enabled);
		Engine.Run(3.05f);
		Assert.False(Camera.main.GetComponent<BlurEffect>().enabled);
	}

	[Fact]
	public void PortalSendsMeToTheOtherPortal()
	{
		Enter();
		GameObject from = Place(enum_Prop_ID.prop_Portal, 1, 2);
		// The second portal at (30, 0, 10) is the one the first leads to.
		Place(enum_Prop_ID.prop_Portal, 2, 30, 10);
		Touch(from, P(Me));
		// The request carries the target portal's position to one decimal place, unlike the two
		// decimals of 832.
		Assert.Equal("30.0,0.0,10.0", Sent("837").Single());
		Deliver8("837", new MSG_Transfer { id = Me, x = 30, z = 10 });
		Assert.True(P(Me).GetIsInTransfer());
		Assert.True(Camera.main.GetComponent<MotionBlur>().enabled);
		// The transfer and its motion blur last until the 0.6 s run is over.
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(30, 0, 10), P(Me).transform.position);
		Assert.False(Camera.main.GetComponent<MotionBlur>().enabled);
	}

	[Fact]
	public void CoinAddsItsScoreToMine()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.prop_Coin, 1), 1);
		// The "+10" pops up at once, while my score label counts up to 10 within 2.1 s.
		Assert.Equal("+10", Text(ui.m_HambugryScore));
		Engine.Run(2.1f);
		Assert.Equal("10", Text(ui.m_MyScore));
	}

	// ---------------------------------------------------------------- 4. elves

	[Fact]
	public void HitElfPicksBearAndKnocksHimAway()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.prop_Sprite, 1), 1);
		Engine.Run(0.1f);
		// The elf's attack request starts with the elf id 11 and its target, Bear (10002), after
		// 0.1 s.
		Assert.StartsWith("11,10002,", Sent("818").Single());
		Deliver8("818", new MSG_FairyAttack { id = 11, fid = Me, tid = Bear });
		Touch(((ElfController)Object.FindObjectOfType(typeof(ElfController))).gameObject, P(Bear));
		Assert.StartsWith("11,10002,", Sent("819").Single());
		Deliver8("819", new MSG_FairyHit { id = 11, fid = Me, tid = Bear, fx = 1 });
		// The hit's push is held to the top speed, so Bear is left at 3 along x.
		Assert.Equal(3f, P(Bear).rigidbody.velocity.x, 1);	// pushed, then held to the top speed
	}

	[Fact]
	public void SnatchElfTakesAFoodFromBearFor820()
	{
		Enter();
		// Bear holds two foods; the touch leaves him one, and the other reaches me only through
		// 820.
		P(Bear).SyncHamburgEX(2);
		PickUp(Place(enum_Prop_ID.prop_SnatchHamb, 1), 1);
		Engine.Run(0.1f);
		Assert.StartsWith("12,10002,", Sent("821").Single());
		Deliver8("821", new MSG_FairyAttack { id = 12, fid = Me, tid = Bear });
		Touch(((SnatchElfController)Object.FindObjectOfType(typeof(SnatchElfController))).gameObject, P(Bear));
		Assert.Single(P(Bear).m_FoodsList);
		Engine.Run(1f);	// the elf flies back to me, then asks for the food
		Assert.Equal(Bear.ToString(), Sent("820").Single());
		Deliver8("820", new MSG_RobFood { sid = Me, did = Bear, hid = 134 });
		Assert.Single(P(Me).m_FoodsList);
	}

	[Fact]
	public void FoodSnatchedFromMeIsAnnounced()
	{
		Enter();
		// The food in hid is taken from did and stacked on sid, so Bear ends with one food.
		Deliver8("820", new MSG_RobFood { sid = Bear, did = Me, hid = 134 });
		Assert.Single(P(Bear).m_FoodsList);
		Assert.Equal("啊\n食物被偷了", Text(ui.m_AnnouncementText2));
	}

	[Fact]
	public void BubbleElfDropsBubblesThatTrapWhoHitsThem()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.bomb_AuthKit_Sprite_Bubble, 1), 1);
		// Five seconds in, the elf reports where it drops a bubble; the server's 833 echo, with
		// bubble id 9, makes the bubble there.
		Engine.Run(5.1f);
		Assert.Equal("0.00,-1.50", Sent("833").Single());
		Deliver8("833", new PutWaterBubble { wid = 9, x = 0, z = -1.5f });
		GameObject bubble = ((Bubble)Object.FindObjectsOfType(typeof(Bubble)).Single()).gameObject;
		Assert.Equal(new Vector3(0, 0, -1.5f), bubble.transform.position);
		Touch(bubble, P(Me));
		// Touching the bubble sends its id; the 834 echo pops it and traps me for 5 s with the
		// bubble icon.
		Assert.Equal("9", Sent("834").Single());
		Deliver8("834", new HitWaterBubble { uId = Me, wId = 9 });
		Assert.False(bubble);
		Assert.False(P(Me).b_PlayerControl);
		Assert.Contains("Ui_Props_Speed_07", Icons());
		Engine.Run(5.05f);
		Assert.True(P(Me).b_PlayerControl);
	}

	// ---------------------------------------------------------------- 5. scoring

	[Fact]
	public void EachBurgerPickedUpStacksOneFoodAndShowsItsScore()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.prop_Hamburg_0, 1), 1);
		PickUp(Place(enum_Prop_ID.prop_Hamburg_4, 2), 2);
		Assert.Equal(2, P(Me).m_FoodsList.Count);
		// Each food is stacked 0.1 above the one before, so the second sits at y 0.1.
		Assert.Equal(0.1f, ((Transform)P(Me).m_FoodsList[1]).localPosition.y, 3);
		Assert.Equal("+10", Text(ui.m_HambugryScore));
	}

	[Theory]
	[InlineData(10, 8, "2")]	// faster than the first tier: the stack is cut to its 8
	[InlineData(8, 8, null)]
	public void RunningFastDropsWhatTheSpeedTierCannotHold(int foods, int left, string sent)
	{
		Enter();
		P(Me).SyncHamburgEX(foods);
		// Speed 3 is over the first tier, whose cap is 8 foods: from 10 the stack is cut to 8 and
		// 811 reports the 2 dropped, while 8 foods are kept with nothing sent.
		P(Me).rigidbody.velocity = new Vector3(3, 0, 0);
		Engine.Step();
		Assert.Equal(left, P(Me).m_FoodsList.Count);
		Assert.Equal(sent, Sent("811").SingleOrDefault());
	}

	[Theory]
	[InlineData(5f, 3, "7", true)]
	[InlineData(2.2f, 9, "1", true)]
	[InlineData(1.5f, 10, null, true)]
	[InlineData(0.5f, 10, null, false)]
	public void BumpedByAFasterPlayerIDropFoods(float speed, int left, string sent, bool crash)
	{
		Enter();
		P(Me).SyncHamburgEX(10);
		P(Bear).rigidbody.velocity = new Vector3(speed, 0, 0);
		// The number dropped is 10 minus `left`: speed 5 drops 7 and 2.2 drops 1; 1.5 drops none
		// but still counts as a crash; 0.5 is no crash at all.
		Touch(P(Me).transform.Find("TriggerCollider").gameObject, P(Bear));
		Assert.Equal(left, P(Me).m_FoodsList.Count);
		Assert.Equal(sent, Sent("811").SingleOrDefault());
		Assert.Equal(crash ? "你和Bear相撞了" : "", Text(ui.m_AnnouncementText2));
	}

	[Fact]
	public void DropReportedByTheServerTakesThatPlayersFoods()
	{
		Enter();
		P(Bear).SyncHamburgEX(3);
		// Bear had three foods, and the server's n of 2 leaves him one.
		Deliver8("811", new MSG_HumbugerDrop { i = Bear, n = 2 });
		Assert.Single(P(Bear).m_FoodsList);
	}

	[Fact]
	public void ScoresShowTheRankBoardAndCountMyScoreUp()
	{
		Enter();
		// The list comes unsorted; the board orders it by score (Panda 50, Bear 30) and leaves the
		// third row empty.
		Deliver8("815", "{\"list\":[{\"id\":10002,\"score\":30,\"hl\":[134,134]},{\"id\":10001,\"score\":50,\"hl\":[135]}]}");
		Assert.Equal(new[] { "Panda", "Bear", "" }, ui.m_PlayerRanks.Take(3).Select(Text));
		Assert.Equal(new[] { "50", "30", "" }, ui.m_PlayerScore.Take(3).Select(Text));
		Assert.Equal("1", Text(ui.m_MyRank));
		Assert.Equal("恭喜排名目前第一，小心不要被别人撞倒哦！", Text(ui.m_AnnouncementText2));
		// Each player's stack is rebuilt from the length of hl, so Bear gets 2 foods.
		Assert.Equal(2, P(Bear).m_FoodsList.Count);
		Engine.Run(1.1f);
		// My score label counts up to 50 over about a second.
		Assert.Equal("50", Text(ui.m_MyScore));
	}

	[Fact]
	public void RedBurgerGoesToWhoeverTakesIt()
	{
		Enter("Level_2");
		PickUp(Place(enum_Prop_ID.prop_HamburgRed, 1), 1);
		Assert.Equal("Panda", Text(ui.m_redHumburgName));
		Assert.False(P(Me).m_footRing.activeSelf);
		Assert.Single(P(Me).m_FoodsList);

		Deliver8("822", "{}");
		// 822 makes the client send 823 with Bear's id; the 823 echo moves the red burger's name
		// and its food to Bear.
		Assert.Equal(Bear.ToString(), Sent("823").Single());
		Deliver8("823", new MSG_GetRedHambuger { id = Bear });
		Assert.Equal("Bear", Text(ui.m_redHumburgName));
		Assert.Single(P(Bear).m_FoodsList);
	}

	[Fact]
	public void FoodsDeliveredToMyTeamsPandaScoreForTheTeam()
	{
		// A team level; all three team tests enter with these same arguments.
		Enter("Level_5", 1, 5);
		P(Me).SyncHamburgEX(2);
		GameObject panda = new GameObject("FatPanda");
		panda.AddComponent<Animation>();
		panda.AddComponent<FatPandaNetwork>();
		// Handing my two foods to the team's panda sends one 825 and empties my stack, while the
		// team scores change only with the 825 echo.
		Touch(panda, P(Me));
		Assert.Single(Sent("825"));
		Assert.Empty(P(Me).m_FoodsList);
		Deliver8("825", new ScoreEvent { id = Me, rs = 2, bs = 0 });
		Assert.Equal("2", Text(ui.m_RedScore));
		Assert.Equal("0", Text(ui.m_BlueScore));
	}

	[Fact]
	public void FootballKickedIntoTheGoalScoresAndComesBack()
	{
		Enter("Level_3", 1, 5);
		GameObject ball = new GameObject("Ball");
		ball.tag = "Football_Ball";
		ball.transform.position = new Vector3(5, 0, 0);
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<FootballController>().i_Index = 0;
		GameObject goal = new GameObject("Goal");
		goal.AddComponent<FootballGoalController>().b_BlueTeam = true;
		// One frame lets the new ball and goal start before the collision.
		Engine.Step();

		ball.SendMessage("OnCollisionEnter", new Collision { collider = P(Me).collider });
		// The kick report begins with ball index 0 and its x of 5.00.
		Assert.Equal("0,5.00,0.00,0.00,0.00", Sent("827").Single());
		Deliver8("827", new FootballSync { id = 0, x = 6, fx = 2, pid = Me });
		// The echo sets the ball's velocity from fx and moves it towards x 6 within half a second.
		Assert.Equal(2f, ball.rigidbody.velocity.x);
		Engine.Run(0.5f);
		Assert.Equal(6f, ball.transform.position.x, 1);
		Touch(goal, ball.GetComponent<FootballController>());
		// The goal reports ball index 0; the 828 echo puts the ball back at its start (5, 0, 0)
		// and gives red 1 point.
		Assert.Equal("0,1", Sent("828").Single());
		Deliver8("828", new BallScoreEvent { id = 0, rs = 1, did = 1, s = 1 });
		Assert.Equal(new Vector3(5, 0, 0), ball.transform.position);
		Assert.Equal("1", Text(ui.m_RedScore));
		Assert.Equal("球进了!红队加1分!", Text(ui.m_AnnouncementPanel3.GetComponent<UI_Show_Announcement3>().go_label));

		server.ClearReceived();
		Deliver8("830", new BallReset { id = 0 });
		// A reset makes the ball report itself once more through 827.
		Assert.Single(Sent("827"));
	}

	// ---------------------------------------------------------------- 6. fall and respawn

	[Fact]
	public void FallingIntoAHoleBringsMeBackAfterTheRebornTime()
	{
		Enter();
		P(Me).transform.position = new Vector3(4, 0, 4);
		GameObject hole = new GameObject("Hole");
		hole.AddComponent<HoleController>();
		Touch(hole, P(Me));
		Assert.Single(Sent("826"));
		Engine.Run(1.05f);
		PlayerController3 me = P(Me);
		Assert.False(me.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, me.transform.position);
		Assert.True(ui.m_RebornConfirmGO.activeSelf);
		// The wait is the level's reborn time of 10; after it 835 goes out, and the server's 835
		// shows me again.
		Engine.Run(10f);
		Assert.Single(Sent("835"));
		Assert.False(ui.m_RebornConfirmGO.activeSelf);
		Deliver8("835", new AnimalDie { id = Me });
		Assert.True(me.gameObject.activeSelf);
	}

	[Fact]
	public void BearFallsOnMyScreenWhenTheServerSaysSo()
	{
		Enter();
		Deliver8("814", new AnimalDie { id = Bear });
		Assert.False(P(Bear).collider.enabled);
		Engine.Run(1.05f);
		Assert.False(P(Bear).gameObject.activeSelf);
		// Bear falls on my screen, but the reborn dialog is only for my own fall.
		Assert.False(ui.m_RebornConfirmGO.activeSelf);
	}

	[Fact]
	public void PaidRebornRefusedShowsWhy()
	{
		Enter();
		ui.ShowRebormConfirmUI(10);
		ui.m_RebornConfirmGO.SendMessage("CallBackBuyReborn");
		Assert.Single(Sent("836"));
		Deliver8("836", new MSG_RebornResult { ret = 700002 });
		// A refused paid reborn shows the server's reason in a message box.
		Assert.Contains("宝币不够", Shown());
	}

	// ---------------------------------------------------------------- 7. timer, end, leave

	[Fact]
	public void TimerTurnsRedAtFifteenAndWarnsAtTen()
	{
		Enter();
		Deliver("7", "718", new MSG_EnterGameScence { timeLeft = 16.5f });
		// After 2 of the 16.5 s, about 14.5 are left: below 15 the label is red but not pulsing
		// yet.
		Engine.Run(2f);
		Assert.Equal(Color.red, ui.m_TimeLeft.GetComponent<UILabel>().color);
		Assert.False(ui.m_TimeLeft.GetComponent<TweenScale>().enabled);
		// Five seconds later the label shows "10" and the scale tween has started.
		Engine.Run(5f);
		Assert.Equal("10", Text(ui.m_TimeLeft));
		Assert.True(ui.m_TimeLeft.GetComponent<TweenScale>().enabled);
	}

	[Fact]
	public void GameEndFreezesPlayersShowsPodiumAndRowsThenBackToTheRoom()
	{
		Enter();
		Deliver8("807", "{\"list\":[{\"id\":10001,\"score\":50,\"name\":\"Panda\",\"exp\":0,\"jb\":5},{\"id\":10002,\"score\":30,\"name\":\"Bear\",\"exp\":3,\"jb\":2}]}");
		Assert.Null(GameObject.Find("UI_NetworkPlaying"));
		// 807 removes the playing UI and takes control from players at once.
		Assert.False(P(Me).b_PlayerControl);
		// After 2.1 s the podium holds the top two by score, and the players are hidden.
		Engine.Run(2.1f);
		Assert.Equal("Panda", Text(GameObject.Find("UI_MultiGameFinish(Clone)/Rank0/Label")));
		Assert.Equal("Bear", Text(GameObject.Find("UI_MultiGameFinish(Clone)/Rank1/Label")));
		Assert.False(P(Me).gameObject.activeSelf);
		// Four seconds later the result rows appear, with the winner in row 1.
		Engine.Run(4f);
		UI_GameResultPlayerInfo first = GameObject.Find("UI_MultiGameFinish(Clone)/Root1/1").GetComponentInChildren<UI_GameResultPlayerInfo>();
		Assert.Equal("Panda", first.label_name.text);
		Assert.Equal("1", first.label_sort.text);

		Deliver("7", "705", "{}");
		// Once 705 arrives, the result screen waits before the room scene is loaded again.
		Engine.Run(15.1f);
		Assert.Equal("PlayerRoom", Application.loadedLevelName);
	}

	[Fact]
	public void TeamGameEndPutsTheWinningTeamOnThePodium()
	{
		Enter("Level_5", 1, 5);
		Deliver8("807", "{\"wt\":0,\"gfs\":[{\"id\":10001,\"score\":5,\"name\":\"Panda\",\"exp\":0},{\"id\":10002,\"score\":1,\"name\":\"Bear\",\"exp\":0}]}");
		Engine.Run(2.1f);
		// With wt 0 the podium is for the winning team, so Panda is listed and the second podium
		// label stays empty.
		Assert.Equal("Panda", Text(GameObject.Find("UI_MultiGameFinish(Clone)/Football0/Label")));
		Assert.Equal("", Text(GameObject.Find("UI_MultiGameFinish(Clone)/Football1/Label")));
		Engine.Run(4f);
		Assert.Equal("Panda", GameObject.Find("UI_MultiGameFinish(Clone)/Root2/1").GetComponentInChildren<UI_GameResultPlayerInfo>().label_name.text);
		// In the team layout Panda fills row 1 of Root2 and Bear fills row 5.
		Assert.Equal("Bear", GameObject.Find("UI_MultiGameFinish(Clone)/Root2/5").GetComponentInChildren<UI_GameResultPlayerInfo>().label_name.text);
	}

	[Fact]
	public void LeavingTakesOthersOutOfTheMatchAndMeToTheHall()
	{
		Enter();
		Deliver("7", "703", new MSG_AnimalLeftRoom { account = "bear", id = Bear });
		// Another player's leave is handled on the next frame: he is dropped from the player list
		// and his object is destroyed.
		Engine.Step();
		Assert.False(level.GetPlayerControl().Contains(Bear));
		Assert.Null(GameObject.Find("bear"));

		// The reply with my own account takes me out; the hall should load within 3 s.
		server.SetReply("7", "703", "{\"account\":\"guest\",\"id\":10001}");
		Click("UI_NetworkPlaying/NetWorkPlayingUI/Button_Exit");
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Hall", 3));
	}

	// ---------------------------------------------------------------- 8. chat bubble

	[Fact]
	public void RoomChatShowsOverTheSpeakerForThreeSeconds()
	{
		Enter();
		// The message text travels Base64-encoded and is shown decoded.
		Deliver("5", "501", new MSG_Chat { flag = (int)enum_ChatFlag.房间公聊, id = Bear, srcName = "Bear", msg = cls_Base64.EncodeBase64("hello") });
		Assert.Equal("hello", P(Bear).m_ChatLabel.text);
		// The chat list prefixes the speaker's name in red markup.
		Assert.Equal("[ff0000]Bear:[-]hello", Text(TalkingManager.GetTalkingManager().m_TalkingListGridGO.GetComponentsInChildren<ChatItem>(true).Last().m_chatLabel));
		Engine.Run(3.05f);
		// The speech label over Bear is cleared after 3 s.
		Assert.Equal("", P(Bear).m_ChatLabel.text);
	}
}
