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
}
