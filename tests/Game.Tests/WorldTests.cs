// The world's objects, effects, cameras, morphs and small screens, each family played as the engine
// would: the test calls OnTriggerEnter/OnCollisionEnter and steps the frames, and checks the rules
// the scripts state.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its objects through W, drives them by sending the engine's messages and
/// stepping Engine time, and ends with NoErrors so any logged error fails the test even when every
/// assertion holds.
/// </summary>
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
		// The extra Animation component is where the hit clip is recorded; anim.Played lists the
		// clip names the prop asked it to play.
		dynamic prop = W.Make(type, typeof(Animation));
		GameObject go = ((Component)prop).gameObject;
		Animation anim = go.animation;
		Collider player = W.Player(Vector3.zero);
		// Every listed prop except the iron barrel has a second model that the first contact swaps
		// in.
		bool staged = type != typeof(Barrel_Iron);
		// The second model starts inactive so the swap can be seen as it turning active.
		if (staged) prop.m_GameObject2.SetActive(false);
		Engine.Step();

		W.Enter(prop, W.Thing("Rock"));
		if (staged)
		{
			// Any collider swaps the look; the whole model goes only after a second.
			Assert.False(prop.m_GameObject1.renderer.enabled);
			Assert.True(prop.m_GameObject2.activeSelf);
			// In the staged branch, nothing has been played yet even after this player contact, as
			// the check below expects.
			W.Enter(prop, player);
			Engine.Run(1.02f);
			Assert.False(prop.m_GameObject1.activeSelf);
		}
		Assert.Empty(anim.Played);

		// Two player contacts in a row still give a single "Take 001", so a repeated hit is
		// ignored.
		W.Enter(prop, player);
		W.Enter(prop, player);
		Assert.Equal(new[] { "Take 001" }, anim.Played);
		// Three seconds means the two-second wait plus half of the two-second fade, so the alpha
		// should be about 0.5.
		Engine.Run(3f);
		Assert.InRange(W.Alpha(prop.m_Object), 0.4f, 0.6f);
		// At 4.1 s both the wait and the full fade have passed, so the whole object is expected to
		// be destroyed.
		Engine.Run(1.1f);
		Assert.True(go == null);
		NoErrors();
	}

	[Theory]
	[InlineData(typeof(Bat_Area), typeof(Bat_Attack), "Tr_Bat_01", 3f, 105f)]
	[InlineData(typeof(Mouse_Area), typeof(Mouse_Attack), "Tr_Mouse_01", 0f, 21f)]
	public void BatAndRatZonesSendOneAttackerPerVisitThatPushesThePlayerOnceOrCountsADodge(Type zoneType, Type attackerType, string prefab, float up, float push)
	{
		// The attacker is spawned from this bundled prefab, so FindObjectsOfType can count the
		// attackers in the scene.
		W.Bundle(W.Prefab(prefab, attackerType));
		// The camera looks from (0, 2, -5) toward the origin, which fixes the view direction that
		// the attacker's spawn angle is measured from.
		W.MainCamera(new Vector3(0, 2, -5), Vector3.zero);
		StarLevelManager.Cls_StarValue dodges = W.Stars(enum_StarLevelEvents.星级事件_躲避老鼠蝙蝠总数);
		Component zone = W.Make(zoneType);
		Collider player = W.Player(Vector3.zero);

		// A collider that is not the player spawns nothing. Entering twice while still inside
		// gives only one attacker, as Assert.Single checks.
		W.Enter(zone, W.Thing("Rock"));
		W.Enter(zone, player);
		W.Enter(zone, player);
		Component first = Assert.Single(UnityEngine.Object.FindObjectsOfType(attackerType).Cast<Component>());
		// 5 units from the player, 45 degrees off the camera's view, bats 3 units up.
		Assert.True(Vector3.Distance(new Vector3(3.536f, up, 3.536f), first.transform.position) < 0.01f);
		// An attacker left alone for about three seconds removes itself, and that counts as one
		// dodge.
		Engine.Run(3.02f);
		Assert.True(first == null);
		Assert.Equal(1, dodges.i_CountNum);

		// Only after the player leaves the zone does a new entry send another attacker.
		zone.SendMessage("OnTriggerExit", player);
		W.Enter(zone, player);
		Component second = Assert.Single(UnityEngine.Object.FindObjectsOfType(attackerType).Cast<Component>());
		// The step lets the new attacker start before it is hit.
		Engine.Step();
		W.Enter(second, player);
		W.Enter(second, player);
		// Two hits give one push, so the speed is exactly the case's push value (105 for the bat,
		// 21 for the rat) and not double.
		Assert.Equal(push, player.rigidbody.velocity.magnitude, 2);
		Engine.Run(1.1f);
		Assert.True(second == null);
		// The count stays at 1, so an attacker that struck is not counted as a dodge.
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
		// The rock changes nothing; only the player breaks the bin.
		W.Enter(bin, W.Thing("Rock"));
		W.Enter(bin, W.Player(Vector3.zero));
		Engine.Step();
		// The lid has to be unparented before the bin's object is destroyed, or it would be
		// destroyed with it.
		Assert.True(bin == null && lid.transform.parent == null);
		Assert.True(lid.rigidbody.useGravity);
		Assert.Equal(Vector3.one * 0.5f, lid.GetComponent<BoxCollider>().size);
		Engine.Run(4.02f);
		Assert.True(lid == null);

		// A bridge breaks under anything; all but the named piece fall, land below 0.4 and go after 10 s.
		Component bridge = W.Make<BreakCrashTest>();
		GameObject plank = Host.Scenes.Child(bridge.gameObject, "Plank");
		GameObject kept = Host.Scenes.Child(bridge.gameObject, "Sp_Underground_Bridge_Damage_07");
		// The plank starts at height 2, above the 0.4 landing line, so it has no collider while it
		// falls.
		plank.transform.position = Vector3.up * 2;
		W.Enter(bridge, W.Thing("Rock"));
		Engine.Step();
		// The named piece stays behind with no rigidbody, so it does not fall.
		Assert.True(bridge == null && kept != null && kept.rigidbody == null);
		Assert.Null(plank.collider);
		// Putting the plank at 0.3, below 0.4, counts as landed, so it gets its collider and a
		// density of 10.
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
		// The oil zone only takes an object named like the iron barrel. The check below confirms
		// that neither this nor the rock on the rough bin spawned the damaged prefab.
		W.Enter(W.Make<OilBox_Area>(), W.Thing("Tr_Underground_Barrel_Iron_01"));
		Engine.Step();
		Assert.Null(GameObject.Find("Sp_Underground_Bin_Rough_Damaga_01"));
		W.Enter(rough, W.Player(Vector3.zero));
		Engine.Step();
		Assert.True(rough == null);
		// The damaged prefab is placed where the rough bin stood, (1, 0, 2).
		Assert.Equal(new Vector3(1, 0, 2), GameObject.Find("Sp_Underground_Bin_Rough_Damaga_01").transform.position);
		NoErrors();
	}

	[Fact]
	public void OnlineObstaclesReportOnlyTheLocalPlayersFallKickAndGoal()
	{
		LoginAsGuest();
		server.ClearReceived();
		// The LevelManager exists but is disabled, so its own Update does not run during the test.
		W.Make<LevelManager>().enabled = false;
		// Player 1 is the local one and player 7 is a remote one; only the local player's events
		// should reach the server.
		Collider me = W.OnlinePlayer(1), other = W.OnlinePlayer(7);
		Component hole = W.Make<HoleController>();
		FootballController ball = W.Make<FootballController>(typeof(Rigidbody), typeof(SphereCollider));
		ball.tag = "Football_Ball";
		Component goal = W.Make<FootballGoalController>();
		((FootballGoalController)goal).b_BlueTeam = true;
		Engine.Step();

		// The remote player falling into the hole is ignored. The local player's fall disables its
		// collider and sends action 826 on channel 8.
		W.Enter(hole, other);
		W.Enter(hole, me);
		Assert.False(me.enabled);
		Assert.True(server.WaitFor("8", "826", 2000));

		ball.transform.position = new Vector3(1, 0, 2);
		ball.rigidbody.velocity = new Vector3(3, 0, 4);
		// A kick from the remote player only stops the ball locally. Its velocity goes to zero and
		// nothing is sent.
		ball.SendMessage("OnCollisionEnter", new Collision { collider = other });
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		ball.rigidbody.velocity = new Vector3(3, 0, 4);
		ball.SendMessage("OnCollisionEnter", new Collision { collider = me });
		// Two kicks by the local player must still give one 827 message.
		ball.SendMessage("OnCollisionEnter", new Collision { collider = me });
		Assert.True(server.WaitFor("8", "827", 2000));
		// A predicate that is always false makes RunUntil simply wait 0.2 s, so a duplicate
		// message would have arrived before Single checks.
		Engine.RunUntil(() => false, 0.2f);
		// The kick arguments are the kicker's id 1, the ball's x and z (1, 2) and its velocity's x
		// and z (3, 4), each with two decimals.
		Assert.Equal("1 1.00 2.00 3.00 4.00", string.Join(" ", server.Received.Single(r => r.Action == "827").Args));

		// The server's sync gives the last kicker, whose client alone reports the goal, once.
		ball.StartMoving(new FootballSync { id = 1, x = 3, z = 2, fx = 1, pid = 1 });
		Engine.Run(0.5f);
		Assert.True(Vector3.Distance(new Vector3(3, 0, 2), ball.transform.position) < 0.01f);
		W.Enter(goal, ball.collider);
		// Two goal entries must still give one 828 message.
		W.Enter(goal, ball.collider);
		Assert.True(server.WaitFor("8", "828", 2000));
		Engine.RunUntil(() => false, 0.2f);
		Assert.Equal("1 1", string.Join(" ", server.Received.Single(r => r.Action == "828").Args));

		// The dead-mode room asks to join the saved level for 8 players.
		W.Make<DeadModelManager>().SendMessage("PlayerRoom");
		Assert.True(server.WaitFor("7", "701", 2000));
		// The join request carries the saved level name followed by the player count 8.
		Assert.Equal(GlobalController.GetThis().GetLoadLevelName() + " 8", string.Join(" ", server.Received.Last(r => r.Action == "701").Args));
	}

	// ---------------------------------------------------------------- effects

	[Theory]
	[InlineData(typeof(FoodAddEffect), 1.2f, "gone")]
	[InlineData(typeof(FoodPiecesController), 3f, "gone")]
	[InlineData(typeof(HamburgTileEffect), 2f, "gone")]
	[InlineData(typeof(AddScoreEffectController), 2f, "gone")]
	[InlineData(typeof(cls_HideItSelfDelay), 1f, "hidden")]
	[InlineData(typeof(Effect_Flashing), 4f, "removed")]
	public void ShortLivedEffectsEndOnTime(Type type, float seconds, string end)
	{
		Camera camera = W.MainCamera(Vector3.zero, Vector3.zero);
		Component effect = W.Make(type, typeof(AudioSource));
		GameObject go = effect.gameObject;
		// The score effect is first parented to the camera at a local offset, and then moves
		// toward its target.
		if (effect is AddScoreEffectController score)
		{
			score.Intian(Vector3.up, Vector3.zero);
			Assert.Same(camera.transform, go.transform.parent);
			Assert.Equal(Vector3.up, go.transform.localPosition);
		}
		GameObject flashed = Host.Scenes.Child(go, "Flashed", typeof(MeshRenderer));
		// Effect_Flashing needs the list of objects to flash; the child with a MeshRenderer is
		// that object.
		if (effect is Effect_Flashing flashing) flashing.Init(new System.Collections.ArrayList { flashed });
		// Destruction is checked first, because a destroyed object can be neither hidden nor
		// running. An inactive object counts as hidden, and a removed component on a live object
		// counts as removed.
		Func<string> state = () => go == null ? "gone" : !go.activeSelf ? "hidden" : effect == null ? "removed" : "running";
		// Stopping 0.06 s early must find the effect still running; 0.06 s past its time, below,
		// it must have reached its end state.
		Engine.Run(seconds - 0.06f);
		Assert.Equal("running", state());
		if (effect is AddScoreEffectController) Assert.Equal(Vector3.zero, go.transform.localPosition);	// moved from Vector3.up to its target
		Engine.Run(0.12f);
		Assert.Equal(end, state());
		// The flashing leaves its objects on shader 3.
		if (end == "removed") Assert.Equal("ICar/VertexAlphaColor", flashed.renderer.material.shader.name);
		NoErrors();
	}

	[Fact]
	public void LoopingEffectsFollowGameTime()
	{
		Effect_Alpha alpha = W.Make<Effect_Alpha>(typeof(MeshRenderer));
		alpha.alpha = Effect_Alpha.TEX_ALPHA.Base_Alpha;
		cls_UVMove uv = W.Make<cls_UVMove>(typeof(MeshRenderer));
		cls_AlphaAnimation blink = W.Make<cls_AlphaAnimation>(typeof(UISprite));
		Effect_Rotation turn = W.Make<Effect_Rotation>();
		Effect_ClimbTilingOffset sheet = W.Make<Effect_ClimbTilingOffset>(typeof(MeshRenderer));
		// With a 2 × 2 sheet, each frame covers half the texture in each direction, hence the
		// scale of (0.5, 0.5).
		sheet.ColumnsNum = sheet.RowNum = 2;
		UI_WaittingAnim waiting = W.Make<UI_WaittingAnim>();
		// UI_WaittingAnim draws its frames on go_Animation's UISprite, which the test adds here.
		waiting.go_Animation.AddComponent<UISprite>();
		Effect_MoveAndScaleRepeating bob = W.Make<Effect_MoveAndScaleRepeating>();
		bob.b_Scale = true;
		// A parent makes it possible to check that the bob moves in local space: moving the parent
		// later moves the bob with it.
		bob.transform.parent = new GameObject("Holder").transform;
		Engine.Step();
		Assert.Equal(new Vector2(0.5f, 0.5f), sheet.renderer.material.mainTextureScale);
		// The first frame sits in the top-left cell, so its offset is (0, 0.5). After 0.48 s the
		// offset (0.5, 0.5) is the next cell along the same row.
		Assert.Equal(new Vector2(0f, 0.5f), sheet.renderer.material.mainTextureOffset);
		Engine.Run(0.48f);

		Assert.Equal(0.25f, alpha.renderer.material.GetColor("_Color").a, 3);
		Assert.Equal(new Vector2(0.25f, 0f), uv.renderer.material.mainTextureOffset);
		Assert.Equal(Mathf.Abs(Mathf.Sin(2f)), blink.GetComponent<UISprite>().alpha, 3);
		Assert.Equal(355f, turn.transform.eulerAngles.y, 1);
		Assert.Equal(new Vector2(0.5f, 0.5f), sheet.renderer.material.mainTextureOffset);
		Assert.Equal("Ui_Loading_Animetion_12", waiting.go_Animation.GetComponent<UISprite>().spriteName);
		Assert.InRange(bob.transform.position.x, -0.26f, -0.23f);
		Assert.InRange(bob.transform.localScale.x, 1.47f, 1.5f);
		// Moving the holder one unit forward puts the bob at z = 1, so its offsets are relative to
		// the parent.
		bob.transform.parent.position = Vector3.forward;
		Engine.Step();
		Assert.Equal(1f, bob.transform.position.z, 3);
		// The static call removes the waiting screen found in the scene, without needing a
		// reference to it.
		UI_WaittingAnim.DeleteWaittingUI();
		Engine.Step();
		Assert.True(waiting == null);
		NoErrors();
	}

	[Fact]
	public void OneShotEffectsPlayTheirShapeAndSettle()
	{
		// Scaling runs through its values once per Beign.
		Effect_Scaling pulse = W.Make<Effect_Scaling>();
		pulse.f_To = new[] { 1f, 2f, 1f };
		pulse.f_ScaleTime = new[] { 0.5f, 0.5f };
		// The start scale is 2 and the values 1, 2, 1 are multiples of it. At 0.26 s, about
		// halfway from 1 to 2, the scale is near 1.5 × 2 = 3, and at the end it is back to 1 × 2 =
		// 2.
		pulse.m_Target.transform.localScale = Vector3.one * 2;
		Effect_FallDown fall = W.Make<Effect_FallDown>();
		fall.transform.localPosition = Vector3.up * 3;
		// Starting at y = 3, a 2-unit fall over 1 s lands at y = 1, as the check at the end
		// expects.
		fall.Init(2f, 1f);
		cls_ScaleByAnimLine pop = W.Make<cls_ScaleByAnimLine>();
		pop.animCurve = new AnimationCurve(new Keyframe(0, -1), new Keyframe(1, 3));
		Engine.Step();
		pulse.Beign();
		pop.PlayAnim(1f, true);
		Engine.Run(0.26f);
		Assert.InRange(pulse.m_Target.transform.localScale.x, 2.9f, 3.1f);
		Assert.InRange(pop.transform.localScale.x, 1.9f, 2.1f);
		Engine.Run(0.5f);
		// At 0.76 s the curve's scale is expected to sit at 0.01.
		Assert.Equal(0.01f, pop.transform.localScale.x, 3);
		Engine.Run(0.5f);
		Assert.Equal(Vector3.one * 2, pulse.m_Target.transform.localScale);
		// The components remove themselves once done. Their objects remain, found below by name,
		// with the faller at y = 1 and the pop back at unit scale.
		Assert.True(fall == null && pop == null);
		Assert.Equal(1f, GameObject.Find("Effect_FallDown").transform.localPosition.y, 4);
		Assert.Equal(Vector3.one, GameObject.Find("cls_ScaleByAnimLine").transform.localScale);

		// The slider's glow follows its value: 236 wide less 36 gives 200, half filled sits at 50.
		UISlider slider = new GameObject("Slider", typeof(UISlider)).GetComponent<UISlider>();
		slider.fullSize = new Vector2(236, 20);
		slider.sliderValue = 0.5f;
		NGUI_SliderEffect glow = W.Make<NGUI_SliderEffect>();
		glow.transform.parent = slider.transform;
		// The glow's effect needs a ParticleRenderer on m_TargetEffect.
		glow.m_TargetEffect.AddComponent<ParticleRenderer>();
		// The guide's frame spans a 768-high screen's width, starting red and clear.
		Screen.width = 1366;
		Screen.height = 768;
		Effect_FireScreen frame = W.Make<Effect_FireScreen>();
		UISprite edge = Host.Scenes.Child(frame.go_Left, "Edge", typeof(UISprite)).GetComponent<UISprite>();
		// One of the three burger effects stays.
		HamburgTileEffect burger = W.Make<HamburgTileEffect>();
		// Billboards face the camera.
		W.MainCamera(Vector3.zero, new Vector3(30, 90, 0));
		FaceToCamera face = W.Make<FaceToCamera>();
		FaceToUICamera uiFace = W.Make<FaceToUICamera>();
		// Yawed 180°, the UI camera looks along -z, so a UI billboard facing it points along +z.
		uiFace.camera_UI = new GameObject("UICamera", typeof(Camera)).camera;
		uiFace.camera_UI.transform.eulerAngles = new Vector3(0, 180, 0);
		FaceToCamera2 upright = W.Make<FaceToCamera2>();
		Engine.Run(0.2f);
		Assert.Equal(50f, glow.m_TargetSlider.transform.localPosition.x);
		Assert.Equal(50f, glow.m_TargetEffect.transform.localPosition.x);
		Assert.Equal(new Vector2(0.5f, 1), glow.m_TargetSlider.renderer.material.mainTextureScale);
		// Half of the 1366-pixel width is 683, so the left frame piece sits at -683.
		Assert.Equal(-683f, frame.go_Left.transform.localPosition.x, 0);
		Assert.Equal(new Color(1, 0, 0, 0), edge.color);
		Assert.Equal(1, new[] { burger.m_Effect1, burger.m_Effect2, burger.m_Effect3 }.Count(e => e.activeSelf));
		// A billboard's forward is the reverse of the camera's forward.
		Assert.True(Vector3.Distance(-Camera.main.transform.forward, face.transform.forward) < 0.001f);
		Assert.True(Vector3.Distance(Vector3.forward, uiFace.transform.forward) < 0.001f);
		// With the camera at pitch 30 and yaw 90, it looks along +x and down. The upright
		// billboard drops the pitch and faces -x.
		Assert.True(Vector3.Distance(Vector3.left, upright.transform.forward) < 0.001f);
		NoErrors();
	}

	[Fact]
	public void TweenedMoversAndTextsCallBackAndClearUp()
	{
		// A straight move ends by calling its target (here the board's open/close switch) and goes.
		UI_PlayAnimCloseOrOpen board = W.Make<UI_PlayAnimCloseOrOpen>();
		board.animGO.AddComponent<Animation>();
		cls_MoveAnim mover = W.Make<cls_MoveAnim>();
		// The mover removes itself once it reaches its target, as mover == null checks later.
		mover.is_DelteToTarget = true;
		// A linear move from x 0 to x 4 over 1 s is at x = 1.6 after 0.4 s, within the range
		// checked below.
		mover.PlayAniMoveTo(Vector3.zero, new Vector3(4, 0, 0), 1f, iTween.EaseType.linear, board.gameObject, "CallBackPlayAnimOpenOrClose");
		// A sprite fades out and rises over its time, then goes; a text shows, fades after a wait, and only its animation goes.
		cls_ShowSpriteAnim sprite = W.Make<cls_ShowSpriteAnim>();
		sprite.f_moveUpSpeed = 1;
		UILabel label = new GameObject("Score", typeof(UILabel)).GetComponent<UILabel>();
		cls_ShowTextAnim.ShowTextUP("+5", label);
		Engine.Run(0.4f);
		Assert.InRange(mover.transform.localPosition.x, 1.5f, 1.7f);
		Assert.Equal("+5", label.text);
		Assert.Equal(1f, label.alpha);
		Engine.Run(0.7f);
		Assert.True(mover == null && sprite == null);
		// The first call of the switch plays CloseBoard. Sending the same message again plays
		// OpenBoard, so each call toggles.
		Assert.Equal(new[] { "CloseBoard" }, board.animGO.animation.Played);
		board.SendMessage("CallBackPlayAnimOpenOrClose");
		Assert.Equal("OpenBoard", board.animGO.animation.Played.Last());
		Engine.Run(0.5f);
		Assert.Equal(0f, label.alpha);
		// The label outlives the text animation: only the cls_ShowTextAnim component is gone,
		// leaving the label faded, enlarged and risen.
		Assert.True(label != null && label.GetComponent<cls_ShowTextAnim>() == null);
		Assert.True(label.transform.localScale.x > 1.3f && label.transform.position.y > 0.1f);
		NoErrors();
	}

	[Fact]
	public void CameraShakesRunTheirCourseAndHiddenBuildingsComeBack()
	{
		// The follow cameras' shake: eight steps, a second start meanwhile is ignored.
		CameraShake.BeginShake(0.1f);
		// A shake is already running, so this second start with 1 has no effect.
		CameraShake.BeginShake(1f);
		// Each call returns the next offset; eight calls use up the whole shake, after which it
		// reports not shaking.
		Vector3[] steps = Enumerable.Range(0, 8).Select(i => CameraShake.CameraShakePosition()).ToArray();
		Assert.Equal(new Vector3(0, 0.2f, 0), steps[0]);
		Assert.Equal(new Vector3(0.2f, 0, 0), steps[7]);
		Assert.False(CameraShake.CameraIsShaking());

		// The hall camera's shake: durations add up, then it rests at (0, 1.7, 0).
		cameraShake shake = W.Make<cameraShake>();
		shake.doShakeCamera(0.2f, 0.5f);
		// The two 0.2 s durations add up to 0.4 s. At 0.36 s the shake is still running, and at
		// 0.46 s it is done.
		shake.doShakeCamera(0.2f, 0.5f);
		Engine.Run(0.36f);
		Assert.False(shake.isDone());
		Assert.True(Vector3.Distance(new Vector3(0, 1.7f, 0), shake.camTransform.localPosition) <= 0.5f);
		Engine.Run(0.1f);
		Assert.True(shake.isDone());
		Assert.Equal(new Vector3(0, 1.7f, 0), shake.camTransform.localPosition);

		// A building in the camera's trigger shows the hide material while it stays, and comes back 0.2 s after.
		Engine.RegisterAsset("MaterialhideBulding", new Material((Shader)null));
		GameObject building = new GameObject("House", typeof(MeshRenderer));
		building.tag = "hideBuilding";
		Material own = building.renderer.material;
		own.mainTexture = new Texture2D(4, 4);
		Component eye = W.Make<CameraHideBuilding>();
		for (int i = 0; i < 10; i++)
		{
			// The building needs a collider to be passed as the trigger's other object; one is
			// added on the first pass.
			eye.SendMessage("OnTriggerStay", building.collider ?? building.AddComponent<BoxCollider>());
			Engine.Step();
		}
		Assert.NotSame(own, building.renderer.material);
		// The hide material is a different instance that keeps the building's own texture.
		Assert.Same(own.mainTexture, building.renderer.material.mainTexture);
		// 0.24 s without a stay is more than the 0.2 s wait, so the original material returns and
		// the helper component is gone.
		Engine.Run(0.24f);
		Assert.Same(own, building.renderer.material);
		Assert.Equal("ICar/VertexAlphaColorEX", own.shader.name);
		Assert.Null(building.GetComponent<HideBuildingController>());
		NoErrors();
	}

	// ---------------------------------------------------------------- cameras and bridges

	[Theory]
	[InlineData(typeof(CameraController))]
	[InlineData(typeof(cls_MainCamera))]
	public void FollowCamerasSit52BehindTurnWithThePadsRightStickAndSendTheirYawEachSecond(Type type)
	{
		LoginAsGuest();
		GlobalController.GetThis().SetGameMode("Level_1");
		Collider me = W.OnlinePlayer(1);
		Camera camera = W.MainCamera(Vector3.zero, Vector3.zero);
		// The camera is inactive while the follow script is added, so Unity delays its Awake until
		// the target has been set below.
		camera.gameObject.SetActive(false);
		dynamic follow = camera.gameObject.AddComponent(type);
		follow.cameraTarget = me.transform;
		camera.gameObject.SetActive(true);
		GameObject direction = new GameObject("LevelDirection_1");
		follow.SetLevelDirectionGO(direction);
		NibiruManager pad = W.Make<NibiruManager>();
		Engine.Step();
		// The offset (0, 2.778, -4.886) is 5.2 from the point one unit above the player: 5.2 × sin
		// 20° = 1.778 and 5.2 × cos 20° = 4.886.
		Assert.True(Vector3.Distance(new Vector3(0, 2.778f, -4.886f), camera.transform.position) < 0.01f);

		// The right stick arrives as a string message. Half deflection held for 0.1 s is expected
		// to turn both the camera and the level direction 10°.
		pad.SendMessage("SetNibiruJoyStick_RX", "0.5");
		Engine.Run(0.1f);
		pad.SendMessage("SetNibiruJoyStick_RX", "0");
		Assert.Equal(10f, camera.transform.eulerAngles.y, 2);
		Assert.Equal(10f, direction.transform.eulerAngles.y, 2);
		Assert.False(me.GetComponent<cls_Player>().b_FaceToCamera);
		Engine.Step();
		// After turning, the camera keeps 5.2 units behind (0, 1, 0) along its new forward.
		Assert.True(Vector3.Distance(new Vector3(0, 1, 0) - camera.transform.forward * 5.2f, camera.transform.position) < 0.01f);
		server.ClearReceived();
		// Action 813 must come within 1.5 s and carry the yaw of 10 with two decimals.
		Assert.True(Engine.RunUntil(() => server.Received.Any(r => r.Action == "813"), 1.5f));
		Assert.Equal("10.00", server.Received.First(r => r.Action == "813").Args[0]);
		NoErrors();
	}

	[Fact]
	public void TheSinglePlayCameraGlidesToALockedPoseAndStaysThere()
	{
		Camera camera = W.MainCamera(Vector3.zero, Vector3.zero);
		CameraSinglePlay follow = camera.gameObject.AddComponent<CameraSinglePlay>();
		follow.cameraTarget = W.Player(new Vector3(5, 0, 5)).transform;
		Engine.Step();
		// After the lock, the camera moves toward (2, 3, 4) with rotation (30, 90, 0). At 0.7 s it
		// is about halfway, at (1, 1.5, 2).
		follow.SetPositionAndLock(new Vector3(2, 3, 4), new Vector3(30, 90, 0));
		Engine.Run(0.7f);
		Assert.True(Vector3.Distance(new Vector3(1, 1.5f, 2), camera.transform.position) < 0.15f);
		Engine.Run(0.8f);
		// Moving the target after the glide ends must not move the locked camera.
		follow.cameraTarget.position = Vector3.zero;
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(2, 3, 4), camera.transform.position);
		Assert.True(Vector3.Distance(new Vector3(30, 90, 0), camera.transform.eulerAngles) < 0.01f);
		NoErrors();
	}

	[Fact]
	public void TheLevelIntroFliesThroughItsWaypointsAndBackToThePlayPose()
	{
		// Doubled braces are literal braces for string.Format. Placeholder 0 is a waypoint's x and
		// placeholder 1 its z, with y fixed at 10 and speed 1.
		const string leg = "{{\"position\":{{\"x\":{0},\"y\":10,\"z\":{1}}},\"rotation\":{{\"w\":1}},\"f_SliderSpeed\":1}}";
		// Three waypoints: (0, 10, 0), (10, 10, 0) and (10, 10, 10).
		W.SingleLevel().s_SliderInfo = "[" + string.Format(leg, 0, 0) + "," + string.Format(leg, 10, 0) + "," + string.Format(leg, 10, 10) + "]";
		Camera camera = W.MainCamera(new Vector3(0, 2, -5), new Vector3(20, 0, 0));
		cls_CameraSlider intro = camera.gameObject.AddComponent<cls_CameraSlider>();
		intro.BeginSliding();
		// Starting the slide puts the camera on the first waypoint at once.
		Assert.Equal(new Vector3(0, 10, 0), camera.transform.position);
		Engine.Run(0.5f);
		// Half a second covers half of the 10-unit first leg, giving (5, 10, 0).
		Assert.True(Vector3.Distance(new Vector3(5, 10, 0), camera.transform.position) < 0.01f);
		Engine.Run(1f);
		Assert.True(Vector3.Distance(new Vector3(10, 10, 5), camera.transform.position) < 0.5f);
		Engine.Run(1.7f);
		// After the last waypoint, the camera returns to the pose it had before the slide, (0, 2,
		// -5) at pitch 20, and the slider disables itself.
		Assert.True(Vector3.Distance(new Vector3(0, 2, -5), camera.transform.position) < 0.001f);
		Assert.True(Quaternion.Angle(Quaternion.Euler(20, 0, 0), camera.transform.rotation) < 0.01f);
		Assert.False(intro.enabled);
		NoErrors();
	}

	// ---------------------------------------------------------------- morphs and the hall's turntable

	[Fact]
	public void ThePlayersMouthOpensWithFoodAndSpeedAndTheRunLoopFollowsSpeed()
	{
		Collider player = W.Player(Vector3.zero);
		// The head needs both morph components and this exact name to be found as the mouth.
		GameObject head = Host.Scenes.Child(player.gameObject, "Ca_Panda_Head_01", typeof(MegaMorph), typeof(MegaModifyObject));
		MegaMorph legs = Host.Scenes.Child(player.gameObject, "Legs", typeof(MegaMorph), typeof(MovingMorpher)).GetComponent<MegaMorph>();
		MorGamePlaying mouth = player.gameObject.AddComponent<MorGamePlaying>();
		SinglePlayerController controller = player.GetComponent<SinglePlayerController>();
		mouth.Init(player.gameObject);
		// Ten entries in the food list. The same transform repeated is enough, because only the
		// count is checked.
		for (int i = 0; i < 10; i++) controller.m_FoodsList.Add(player.transform);
		Engine.Step();
		// Ten foods at rest: 0.03 each, on zhangzui2's channel 5 at weight 100.
		Assert.Equal(30f, head.GetComponent<MegaMorph>().GetPercent(5), 2);
		Assert.Equal(0f, head.GetComponent<MegaMorph>().GetPercent(0));
		// At the controller's top speed, the mouth channel is expected to open fully to 100
		// regardless of food.
		player.rigidbody.velocity = new Vector3(0, 0, controller.f_MaxSpeed);
		Engine.Step();
		Assert.Equal(100f, head.GetComponent<MegaMorph>().GetPercent(5), 2);
		// Top speed plays 1/1.4 of the run loop.
		Assert.Equal(1f / 1.4f, legs.animtime, 3);
		NoErrors();
	}

	[Fact]
	public void TheHallTurntableShowsTheLockedPandasAndGlidesToAPickWhileTheFacesPlay()
	{
		LoginAsGuest();
		W.Panda();
		GameObject ring = new GameObject("Players");
		// Four seats 3 units from the ring's centre, one on each side.
		Vector3[] seats = { Vector3.right, Vector3.forward, Vector3.left, Vector3.back };
		for (int i = 0; i < 4; i++)
		{
			GameObject seat = Host.Scenes.Child(ring, "Seat" + i);
			seat.transform.localPosition = seats[i] * 3;
			Host.Scenes.Child(Host.Scenes.Child(seat, "name"), "LabelName", typeof(UILabel));
			Host.Scenes.Child(seat.transform.Find("name").gameObject, "PropName", typeof(UILabel));
			// Each seat is inactive while HallPlayerSelect is added, so its Awake is delayed until
			// the clips below are set.
			seat.SetActive(false);
			HallPlayerSelect select = seat.AddComponent<HallPlayerSelect>();
			// Every AnimationClip field gets a clip named after the field, so the select script
			// has clips to play.
			foreach (var f in typeof(HallPlayerSelect).GetFields().Where(f => f.FieldType == typeof(AnimationClip)))
				f.SetValue(select, new AnimationClip { name = f.Name });
			seat.SetActive(true);
		}
		Camera camera = W.MainCamera(new Vector3(0, 2, -5), Vector3.zero);
		camera.gameObject.SetActive(false);
		// As with the seats, adding the turntable on an inactive camera lets m_Target be set
		// before it wakes.
		RotationCameraTest turntable = camera.gameObject.AddComponent<RotationCameraTest>();
		turntable.m_Target = ring.transform;
		camera.gameObject.SetActive(true);
		Engine.Run(0.5f);

		// The profile's grade 1 unlocks only the first panda, which wears the light and faces the camera.
		Assert.Equal("20级解锁", ring.transform.Find("1player/name/LabelName").GetComponent<UILabel>().text);
		Assert.Equal("超人套装", ring.transform.Find("3player/name/PropName").GetComponent<UILabel>().text);
		Assert.NotNull(ring.transform.Find("0player/E_Panda_Light_01"));
		Assert.Null(ring.transform.Find("1player/E_Panda_Light_01"));
		// The camera keeps its radius of 5 and height of 2 from (0, 2, -5) and swings to face the
		// first panda.
		Assert.True(Vector3.Distance(new Vector3(5, 2, 0), camera.transform.position) < 0.001f);
		// Each panda's face runs one of the five face morphs: it opens over a second.
		MegaMorph face = ring.transform.Find("0player").GetComponent<HallPlayerSelect>().m_playerGO.GetComponentInChildren<MegaMorph>();
		// At 0.5 s into a one-second opening, the running face channel is at about 45, within 40
		// to 50.
		Assert.InRange(Enumerable.Range(0, 5).Max(c => face.GetPercent(c)), 40f, 50f);
		Assert.Equal(0f, face.GetPercent(5));

		turntable.BeginTween(ring.transform.GetChild(1).gameObject);
		Engine.Run(0.5f);
		Assert.True(turntable.GetIsTween());
		// A new pick given mid-glide replaces the old one. About a second after the first start,
		// the glide has ended at the second pick.
		turntable.BeginTween(ring.transform.GetChild(2).gameObject);
		Engine.Run(0.52f);
		Assert.False(turntable.GetIsTween());
		Assert.True(Vector3.Distance(new Vector3(0, 2, 5), camera.transform.position) < 0.001f);
		NoErrors();
	}

	// ---------------------------------------------------------------- other screens and bridges

	[Fact]
	public void SmallScreensDrawFromTheirSettings()
	{
		OpenLogin();
		// The level grid: without a save, ten levels with only the first open are written.
		GameSelectManager select = W.Make<GameSelectManager>();
		Engine.Step();
		// OnGUI is sent directly so the level grid draws without a real GUI pass. This is when the
		// level file is written.
		select.SendMessage("OnGUI");
		// The grid's save is read back from the data folder to check the ten default levels.
		cls_PlayerLevelInfo[] levels = JsonFx.Json.JsonReader.Deserialize<cls_PlayerLevelInfo[]>(System.IO.File.ReadAllText(dataFolder + "/playerLevel.ini"));
		Assert.Equal(Enumerable.Range(0, 10), levels.Select(l => l.i_Level));
		Assert.Equal(new[] { 1, 0 }, levels.Select(l => l.i_Status).Distinct());
		Assert.Equal(1, levels[0].i_Status);
		select.SendMessage("SingleModel");
		Assert.True(select.m_SingleModel.activeSelf && !select.m_OverstepModel.activeSelf && !select.m_MultiplyModel.activeSelf);

		// The loading screen shows the picture and texts of level N, the last one past the end.
		GlobalController.GetThis().SetLoadLevelName("Level_9");
		UI_GameLoading loading = W.Make<UI_GameLoading>();
		loading.s_Titles = new[] { "T1", "T2" };
		loading.s_Contents = new[] { "C1", "C2" };
		loading.LevelsMainPics = new[] { new GameObject("Main1"), new GameObject("Main2") };
		loading.LevelsChildPics = new[] { new GameObject("Child1"), new GameObject("Child2") };
		// The credits scroll up at their speed and stop at the bottom.
		UI_ShowDeveloper credits = W.Make<UI_ShowDeveloper>();
		credits.f_MoveSpeed = 100;
		// At 100 per second the credits reach 100 after 1 s. At 2 s they would reach 200, but they
		// stop at the 150 bottom.
		credits.f_buttomArea = 150;
		// Lightmaps: near maps make them dual.
		LightmapManager maps = W.Make<LightmapManager>();
		maps.tex_Lightmaps_Far_NetWorkLevel1 = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		// With no near maps, the mode stays single and only the far maps are set.
		maps.tex_Lightmaps_Near_NetWorkLevel1 = new Texture2D[0];
		// The AI player is cloned where its spawner stands.
		AIManager spawner = W.Make<AIManager>();
		spawner.transform.position = new Vector3(1, 2, 3);
		Engine.Run(1f);
		Assert.Equal("T2 C2", loading.pic_Title.text + " " + loading.pic_Content.text);
		Assert.True(loading.LevelsMainPics[1].activeSelf && loading.LevelsChildPics[1].activeSelf && !loading.LevelsMainPics[0].activeSelf);
		Assert.Equal(100f, credits.go_root.transform.localPosition.y, 0);
		Assert.Equal(LightmapsMode.Single, LightmapSettings.lightmapsMode);
		Assert.Same(maps.tex_Lightmaps_Far_NetWorkLevel1[1], LightmapSettings.lightmaps[1].lightmapFar);
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("AIPlayer").transform.position);
		Engine.Run(1f);
		Assert.Equal(150f, credits.go_root.transform.localPosition.y);
		// The destroy callback removes the credits object on the next step.
		credits.SendMessage("OnCallBackDestroy");
		Engine.Step();
		Assert.True(credits == null);
		NoErrors();
	}

	[Fact]
	public void TheFloatingJoystickFollowsALeftHalfPressClampedTo03()
	{
		JoyStickController.isCanMove = true;
		JoyStickController stick = W.Make<JoyStickController>(typeof(BoxCollider));
		stick.mCamera = new GameObject("UICamera", typeof(Camera)).camera;
		stick.mCamera.orthographic = true;
		Engine.Step();
		Assert.False(stick.mstickBG.activeSelf);
		// The press at x = 100 counts as a left-half press, so the stick appears under it.
		Input.mousePosition = new Vector3(100, 320, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.True(stick.mstickBG.activeSelf && stick.mstickGO.activeSelf);
		Assert.Equal(stick.mCamera.ScreenToWorldPoint(Input.mousePosition), stick.transform.position);
		// A drag of 300 pixels to the right is clamped to 0.3.
		Input.mousePosition = new Vector3(400, 320, 0);
		Engine.Step();
		Assert.Equal(new Vector2(0.3f, 0), JoyStickController.GetJoyStickInput());
		Input.SetMouseButton(0, false);
		Engine.Step();
		Assert.Equal(Vector2.zero, JoyStickController.GetJoyStickInput());
		Assert.False(stick.mstickBG.activeSelf);
		NoErrors();
	}

	[Fact]
	public void PlatformBridgesDoNothingOffTheDeviceButTheirCallbacksReachTheGame()
	{
		OpenLogin();
		GlobalController.GetThis().serverPlatform = enum_LoginServerPlatform.服务器平台_dalderix;
		SoltatoPlatform soltato = W.Make<SoltatoPlatform>();
		NibiruManager pad = W.Make<NibiruManager>();
		Engine.Step();
		// Off the device, these platform calls must neither throw nor log an error.
		SoltatoPlatform.Soltato_Login();
		SoltatoPlatform.Soltato_Pay();
		// The key-down code arrives as a string message; the test only checks that it logs no
		// error.
		pad.SendMessage("CallBackControllerKeyDown", "108");
		pad.SendMessage("SetNibiruJoyStick_LY", "-0.5");
		// The left stick's value is read back as sent.
		Assert.Equal(-0.5f, NibiruManager.GetNibiruJoyStick_LY());
		pad.SendMessage("SetNibiruJoyStick_LY", "0");

		// The platform's login callback logs in with the account it handed over, under a waiting spinner.
		soltato.SendMessage("SetAccountName", "sol");
		soltato.SendMessage("SetPassword", "pw");
		soltato.SendMessage("CallBackSoltatoLogin");
		Assert.NotNull(GameObject.Find("UI_Waitting(Clone)"));
		// The login must reach the server within 5 s with the account name handed over by the
		// platform; Log() is printed if it doesn't.
		Assert.True(Engine.RunUntil(() => server.LastLoginName == "sol", 5), Log());
		// The password sent is the handed-over one, followed by a bar and a fixed suffix.
		Assert.Equal("pw|cyletia", server.LastLoginPassword);

		// The system message box on screen is reused for a later message.
		cls_ObjectCClass.ShowMessageBox(0, "Note", "one", "OK");
		Engine.Step();
		cls_ObjectCClass.ShowMessageBox(0, "Note", "two", "OK");
		// Shown() holds a single box line with the second message, so the open box was reused
		// rather than a second one being opened.
		Assert.Equal("[box] Note two\n", Shown());
		NoErrors();
	}

	static void NoErrors()
	{
		// The scan holds the lock on Engine.Logs so that any writer locking the same list cannot
		// change it mid-enumeration. The failure message lists every error line.
		lock (Engine.Logs) Assert.True(!Engine.Logs.Any(l => l.StartsWith("Error")), string.Join("\n", Engine.Logs.Where(l => l.StartsWith("Error"))));
	}
}
