using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : MatchTest
{
	// ---------------------------------------------------------------- 1. enter and spawn

	[Fact]
	public void RoomStartLoadsTheLevelAndSpawnsEveryPlayer()
	{
		OpenRoom("Level_4");
		Deliver("7", "709", "{\"timeLeft\":3}");
		Engine.Run(0.6f);
		Assert.Equal("2", Text(GameObject.Find("PlayerRoomManager/CountTime")));

		StartMatch(1, Role(Me, "guest", "Panda", 0, 0), Role(Bear, "bear", "Bear", 3, 5));
		Assert.Equal("MultiPlay", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("SceneObjects/Ground"));
		Assert.Equal("Panda", P(Me).m_NameLabelGO.GetComponent<UILabel>().text);
		Assert.Equal(new Color(0, 0.65f, 1), P(Bear).m_NameLabelGO.GetComponent<UILabel>().color);
		Assert.NotNull(P(Me).m_footRing);
		Assert.Null(P(Bear).m_footRing);

		Deliver("8", "810", Role(10003, "cat", "Cat", 5, 2));
		Assert.Equal("Cat", GameObject.Find("cat/LabelName").GetComponent<UILabel>().text);
		Assert.Equal(10, LevelManager.GetCameConfig().rebornTime);
		Assert.Equal(20, LevelManager.GetFoodScore(131));
	}

	// ---------------------------------------------------------------- 2. movement sync

	[Fact]
	public void MyDirectionChangeIsSentAtOnceThenEveryHalfSecond()
	{
		Enter();
		server.ClearReceived();
		Input.PressKey(KeyCode.V);	// the keyboard control
		Engine.Step();
		Input.SetKey(KeyCode.W, true);
		Engine.Step();
		Assert.Equal("3", Sent("802").Single().Split('%')[5]);
		Engine.Run(1.01f);
		Assert.Equal(3, Sent("802").Length);
	}

	[Theory]
	[InlineData(20f, 20f)]	// far: snaps there at once
	[InlineData(4f, 3.04f)]	// near: one frame of 25 towards it, the rest over 0.5 s
	public void AnotherPlayersMoveSnapsWhenFarElseSpreadsOverHalfASecond(float x, float afterOneFrame)
	{
		Enter();
		Deliver8("802", new MSG_GameControl { id = Bear, x = x, z = 0, op = 3, v3 = new Base_Vector3(), s3 = new Base_Vector3() });
		Assert.Equal(afterOneFrame, P(Bear).transform.position.x, 2);
		Assert.Equal(enum_CONTROLLER_Direct.Control_上, P(Bear).m_CurrentControlDirect);
		Engine.Run(0.5f);
		Assert.Equal(x, P(Bear).transform.position.x, 2);

		Deliver8("813", new MSG_CameraControl { id = Bear, ag = 90 });
		Assert.Equal(90, P(Bear).GetLevelDirection().eulerAngles.y, 1);
	}

	// ---------------------------------------------------------------- 3. props and buffs

	[Fact]
	public void WingPickedUpSpeedsMeUpWithItsIconUntilItRunsOut()
	{
		Enter();
		GameObject wing = Place(enum_Prop_ID.prop_Wing, 7, 1, 1);
		Assert.Equal(new Vector3(1, 0, 1), wing.transform.position);
		PickUp(wing, 7);
		Assert.Equal("7", Sent("812").Single());
		Assert.False(wing);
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
		Assert.Equal(0.15f, P(Me).f_AccelerationFactor, 3);
		Assert.Equal(new[] { "Ui_Loading_Icon_Break_Down_02" }, Icons());
	}

	[Fact]
	public void BananaReversesBearsControlForTenSecondsWithNoIconOnMyScreen()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.prop_Banana, 1), 1, Bear);
		Assert.True(P(Bear).b_ObjectiveControl);
		Assert.Empty(Icons());
		Engine.Run(10.1f);
		Assert.False(P(Bear).b_ObjectiveControl);
	}

	[Fact]
	public void IceFreezesMeThenGivesBackMyMotion()
	{
		Enter();
		P(Me).rigidbody.velocity = new Vector3(1, 0, 0);
		PickUp(Place(enum_Prop_ID.prop_Ice, 1), 1);
		Assert.False(P(Me).b_PlayerControl);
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
		Assert.False(P(Me).b_ObjectiveControl);
		Assert.Equal(new[] { "Ui_Props_Admiralty_01", "Ui_Props_Speed_01" }, Icons().OrderBy(i => i));
		Assert.Equal(string.Empty, Text(ui.m_PropAlertText));	// Show_PropAlert("免疫负面道具!") has no body on this branch
	}

	[Fact]
	public void GhostHidesBearFromMeForFifteenSeconds()
	{
		Enter();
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
		GameObject dragon = Bundle("Pr_EvilDragons", typeof(SphereCollider), typeof(EvilDragonsController));
		dragon = (GameObject)Object.Instantiate(dragon);
		dragon.GetComponent<EvilDragonsController>().SetIndex(4);
		level.hash_PropsList[4] = dragon;
		PickUp(dragon, 4);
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
		Assert.Equal(pushed, P(Me).rigidbody.velocity.x, 0);
	}

	[Fact]
	public void TimeBombCountsDownThenBlowsMeAway()
	{
		Enter();
		GameObject bomb = Place(enum_Prop_ID.bomb_AuthKit_TimeBomb, 1, 3);
		Engine.Run(1.5f);
		Assert.Equal("4", bomb.GetComponent<TimeBombController>().LabelTime.text);
		Engine.Run(5f);
		Assert.False(bomb);
		Assert.Equal("-3.00,0.00,400.00", Sent("832").Single());
	}

	[Fact]
	public void SmokeBlursMyCameraWhenItGoesOffNearMe()
	{
		Enter();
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
		Place(enum_Prop_ID.prop_Portal, 2, 30, 10);
		Touch(from, P(Me));
		Assert.Equal("30.0,0.0,10.0", Sent("837").Single());
		Deliver8("837", new MSG_Transfer { id = Me, x = 30, z = 10 });
		Assert.True(P(Me).GetIsInTransfer());
		Assert.True(Camera.main.GetComponent<MotionBlur>().enabled);
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(30, 0, 10), P(Me).transform.position);
		Assert.False(Camera.main.GetComponent<MotionBlur>().enabled);
	}

	[Fact]
	public void CoinAddsItsScoreToMine()
	{
		Enter();
		PickUp(Place(enum_Prop_ID.prop_Coin, 1), 1);
		Assert.Equal("+10", Text(ui.m_HambugryScore));
		Engine.Run(2.1f);
		Assert.Equal("10", Text(ui.m_MyScore));
	}
}
