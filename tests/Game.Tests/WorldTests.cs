// The world's objects, effects, cameras, morphs and small screens, each family played as the engine
// would: the test calls OnTriggerEnter/OnCollisionEnter and steps the frames, and checks the rules
// the scripts state.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	// ---------------------------------------------------------------- obstacles

	[Theory]
	[InlineData(typeof(Barrel_Iron))]
	[InlineData(typeof(Barrel_Wood))]
	[InlineData(typeof(Bin_Exquiste))]
	[InlineData(typeof(Bin_Rough))]
	[InlineData(typeof(Guardrail_Edge))]
	public void BreakablePropsPlayTheirHitOnAPlayerThenWaitTwoSecondsAndFadeOutOverTwo(Type type)
	{
		dynamic prop = W.Make(type, typeof(Animation));
		GameObject go = ((Component)prop).gameObject;
		Animation anim = go.animation;
		Collider player = W.Player(Vector3.zero);
		bool staged = type != typeof(Barrel_Iron);
		if (staged) prop.m_GameObject2.SetActive(false);
		Engine.Step();

		W.Enter(prop, W.Thing("Rock"));
		if (staged)
		{
			// Any collider swaps the look; the whole model goes only after a second.
			Assert.False(prop.m_GameObject1.renderer.enabled);
			Assert.True(prop.m_GameObject2.activeSelf);
			W.Enter(prop, player);
			Engine.Run(1.02f);
			Assert.False(prop.m_GameObject1.activeSelf);
		}
		Assert.Empty(anim.Played);

		W.Enter(prop, player);
		W.Enter(prop, player);
		Assert.Equal(new[] { "Take 001" }, anim.Played);
		Engine.Run(3f);
		Assert.InRange(W.Alpha(prop.m_Object), 0.4f, 0.6f);
		Engine.Run(1.1f);
		Assert.True(go == null);
		NoErrors();
	}

	[Theory]
	[InlineData(typeof(Bat_Area), typeof(Bat_Attack), "Tr_Bat_01", 3f, 105f)]
	[InlineData(typeof(Mouse_Area), typeof(Mouse_Attack), "Tr_Mouse_01", 0f, 21f)]
	public void BatAndRatZonesSendOneAttackerPerVisitThatPushesThePlayerOnceOrCountsADodge(Type zoneType, Type attackerType, string prefab, float up, float push)
	{
		W.Bundle(W.Prefab(prefab, attackerType));
		W.MainCamera(new Vector3(0, 2, -5), Vector3.zero);
		StarLevelManager.Cls_StarValue dodges = W.Stars(enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数);
		Component zone = W.Make(zoneType);
		Collider player = W.Player(Vector3.zero);

		W.Enter(zone, W.Thing("Rock"));
		W.Enter(zone, player);
		W.Enter(zone, player);
		Component first = Assert.Single(UnityEngine.Object.FindObjectsOfType(attackerType).Cast<Component>());
		// 5 units from the player, 45 degrees off the camera's view, bats 3 units up.
		Assert.True(Vector3.Distance(new Vector3(3.536f, up, 3.536f), first.transform.position) < 0.01f);
		Engine.Run(3.02f);
		Assert.True(first == null);
		Assert.Equal(1, dodges.i_CountNum);

		zone.SendMessage("OnTriggerExit", player);
		W.Enter(zone, player);
		Component second = Assert.Single(UnityEngine.Object.FindObjectsOfType(attackerType).Cast<Component>());
		Engine.Step();
		W.Enter(second, player);
		W.Enter(second, player);
		Assert.Equal(push, player.rigidbody.velocity.magnitude, 2);
		Engine.Run(1.1f);
		Assert.True(second == null);
		Assert.Equal(1, dodges.i_CountNum);
		NoErrors();
	}

	[Fact]
	public void SmashedPropsLeaveTheirPiecesToFallAndGo()
	{
		// The bin is solid for 2 s, then a trigger that a player breaks into half-size falling pieces.
		Component bin = W.Make<BinController>(typeof(BoxCollider));
		GameObject lid = Host.Scenes.Child(bin.gameObject, "Lid");
		Engine.Step();
		Assert.False(bin.collider.isTrigger);
		Engine.Run(2f);
		Assert.True(bin.collider.isTrigger);
		W.Enter(bin, W.Thing("Rock"));
		W.Enter(bin, W.Player(Vector3.zero));
		Engine.Step();
		Assert.True(bin == null && lid.transform.parent == null);
		Assert.True(lid.rigidbody.useGravity);
		Assert.Equal(Vector3.one * 0.5f, lid.GetComponent<BoxCollider>().size);
		Engine.Run(4.02f);
		Assert.True(lid == null);

		// A bridge breaks under anything; all but the named piece fall, land below 0.4 and go after 10 s.
		Component bridge = W.Make<BreakCrashTest>();
		GameObject plank = Host.Scenes.Child(bridge.gameObject, "Plank");
		GameObject kept = Host.Scenes.Child(bridge.gameObject, "Sp_Underground_Bridge_Damage_07");
		plank.transform.position = Vector3.up * 2;
		W.Enter(bridge, W.Thing("Rock"));
		Engine.Step();
		Assert.True(bridge == null && kept != null && kept.rigidbody == null);
		Assert.Null(plank.collider);
		plank.transform.position = Vector3.up * 0.3f;
		Engine.Step();
		Assert.NotNull(plank.collider);
		Assert.Equal(10f, plank.rigidbody.density);
		Engine.Run(10f);
		Assert.True(plank == null);

		// The rough bin is swapped for its damaged prefab where it stood; the oil zone takes only its barrel.
		W.Bundle(W.Prefab("Sp_Underground_Bin_Rough_Damaga_01"));
		Component rough = W.Make<BinController1>();
		rough.transform.position = new Vector3(1, 0, 2);
		W.Enter(rough, W.Thing("Rock"));
		W.Enter(W.Make<OilBox_Area>(), W.Thing("Tr_Underground_Barrel_Iron_01"));
		Engine.Step();
		Assert.Null(GameObject.Find("Sp_Underground_Bin_Rough_Damaga_01"));
		W.Enter(rough, W.Player(Vector3.zero));
		Engine.Step();
		Assert.True(rough == null);
		Assert.Equal(new Vector3(1, 0, 2), GameObject.Find("Sp_Underground_Bin_Rough_Damaga_01").transform.position);
		NoErrors();
	}

	[Fact]
	public void OnlineObstaclesReportOnlyTheLocalPlayersFallKickAndGoal()
	{
		LoginAsGuest();
		server.ClearReceived();
		W.Make<LevelManager>().enabled = false;
		W.Make<JoyStickController>(typeof(BoxCollider));
		Engine.Step();
		Collider me = W.OnlinePlayer(1), other = W.OnlinePlayer(7);
		Component hole = W.Make<HoleController>();
		FootballController ball = W.Make<FootballController>(typeof(Rigidbody), typeof(SphereCollider));
		ball.tag = "Football_Ball";
		Component goal = W.Make<FootballGoalController>();
		((FootballGoalController)goal).b_BlueTeam = true;
		Engine.Step();

		W.Enter(hole, other);
		W.Enter(hole, me);
		Assert.False(me.enabled);
		Assert.True(server.WaitFor("8", "826", 2000));

		ball.transform.position = new Vector3(1, 0, 2);
		ball.rigidbody.velocity = new Vector3(3, 0, 4);
		ball.SendMessage("OnCollisionEnter", new Collision { collider = other });
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		ball.rigidbody.velocity = new Vector3(3, 0, 4);
		ball.SendMessage("OnCollisionEnter", new Collision { collider = me });
		ball.SendMessage("OnCollisionEnter", new Collision { collider = me });
		Assert.True(server.WaitFor("8", "827", 2000));
		Engine.RunUntil(() => false, 0.2f);
		Assert.Equal("1 1.00 2.00 3.00 4.00", string.Join(" ", server.Received.Single(r => r.Action == "827").Args));

		// The server's sync gives the last kicker, whose client alone reports the goal, once.
		ball.StartMoving(new FootballSync { id = 1, x = 3, z = 2, fx = 1, pid = 1 });
		Engine.Run(0.5f);
		Assert.True(Vector3.Distance(new Vector3(3, 0, 2), ball.transform.position) < 0.01f);
		W.Enter(goal, ball.collider);
		W.Enter(goal, ball.collider);
		Assert.True(server.WaitFor("8", "828", 2000));
		Engine.RunUntil(() => false, 0.2f);
		Assert.Equal("1 1", string.Join(" ", server.Received.Single(r => r.Action == "828").Args));

		// The dead-mode room asks to join the saved level for 8 players.
		W.Make<DeadModelManager>().SendMessage("PlayerRoom");
		Assert.True(server.WaitFor("7", "701", 2000));
		Assert.Equal(GlobalController.GetThis().GetLoadLevelName() + " 8", string.Join(" ", server.Received.Last(r => r.Action == "701").Args));
	}

	static void NoErrors()
	{
		lock (Engine.Logs) Assert.True(!Engine.Logs.Any(l => l.StartsWith("Error")), string.Join("\n", Engine.Logs.Where(l => l.StartsWith("Error"))));
	}
}
