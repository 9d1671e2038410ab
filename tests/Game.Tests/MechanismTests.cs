using System;
using System.Collections.Generic;
using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;
using static World;
using S = Synobex.AIStateType_Player;

/// <summary>
/// Ladders and ropes, ledges, levers, movable objects, jump-on platforms and tool-tips, each in a
/// level built by the start's builder with the mechanism's builder added, driven by keys.
/// </summary>
public class MechanismTests
{
	static int Playing(string sound)
	{
		return UnityEngine.Object.FindObjectsOfType<AudioSpawn>().Count(a => a.IsActive && a.name.EndsWith(sound));
	}

	[Fact]
	public void LadderClimbedUpAndDownThenJumpedOff() { World.Run(Ladder); }
	static void Ladder()
	{
		var player = LoadLevel();
		// A ladder 4 high on the floor at x 3. Its Width handle is missing: it makes one.
		var ladder = Scenes.BuildLadder(new Vector2(3, 4), 4);
		Assert.True(World.Logged("Not width handle"));
		Assert.Equal(GuizmoType.HandleLadder, ladder.widthHandle.GetComponent<MyGuizmo>().guizmoType);
		Assert.Equal(new Vector2(.8f, 4), ladder.myBoxCollider2D.size);
		Assert.Equal(new Vector2(0, -2), ladder.myBoxCollider2D.offset);

		// Running into it, a jump grabs it.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.IsInLadder(), 2);
		Input.Press(KeyCode.Space);
		var seen = Watch(player, () => In(player, S.Ladder_Idle));
		Input.Release(KeyCode.Space);
		Input.Release(KeyCode.RightArrow);
		Assert.Equal(new[] { S.Run, S.Ladder_Grab, S.Ladder_Idle }, seen);
		Assert.Equal(3f, player.chest.position.x, 2);

		// Up to the top, 0.35 under the Top handle, where it stops; down again at 2 a second.
		EngineHost.Hold(KeyCode.UpArrow, 2.5f);
		Assert.InRange(player.chest.position.y, 3.65f, 3.72f);
		EngineHost.Hold(KeyCode.DownArrow, 1);
		Assert.InRange(player.chest.position.y, 1.6f, 1.75f);
		Assert.True(In(player, S.Ladder_Idle));

		// Jumping off to the left goes left, and the body is free again.
		Input.Press(KeyCode.LeftArrow);
		Input.Press(KeyCode.Space);
		World.RunUntil(() => In(player, S.Jump), 1);
		Input.Release(KeyCode.Space);
		Assert.True(player.physic.Velocity.x < -5 && player.physic.Velocity.y > 5);
		Assert.False(player.body.isKinematic);
		Assert.False(player.IsInLadder());
		World.RunUntil(() => In(player, S.Run), 3);
		Input.Release(KeyCode.LeftArrow);
		Assert.True(player.transform.position.x < 1);

		// Running back in, it is grabbed again.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.IsInLadder(), 2);
		Input.Press(KeyCode.Space);
		seen = Watch(player, () => In(player, S.Ladder_Idle));
		Input.Release(KeyCode.Space);
		Input.Release(KeyCode.RightArrow);
		Assert.Equal(new[] { S.Run, S.Ladder_Grab, S.Ladder_Idle }, seen);
	}

	[Fact]
	public void RopeSwungThenJumpedOff() { World.Run(Rope); }
	static void Rope()
	{
		var player = LoadLevel();
		// A rope 4 long hanging from (4, 5); the player jumps at it running and presses jump again in the air.
		var rope = Scenes.BuildLadder(new Vector2(4, 5), 4, true);
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.5f, 2);
		Input.Press(KeyCode.Space);
		EngineHost.Run(.1f);
		Input.Release(KeyCode.Space);
		EngineHost.Run(.1f);
		Input.Press(KeyCode.Space);
		var seen = Watch(player, () => In(player, S.Ladder_Idle), 1);
		Input.Release(KeyCode.Space);
		Assert.Equal(new[] { S.Jump, S.Ladder_Grab, S.Ladder_Idle }, seen);
		// The grab from the air set it swinging the way the player flew.
		Assert.Equal(.15f, rope.ropeSwing.Energy, 3);
		Assert.True(rope.ropeSwing.IsGoingRight);

		// Pushing right swing after swing, it swings higher, both ways, carrying the player.
		float ccw = 0, cw = 0, chestLeft = 4;
		for (int i = 0; i < 180; i++) {
			EngineHost.Frame();
			float angle = Mathf.DeltaAngle(0, rope.transform.eulerAngles.z);
			ccw = Mathf.Max(ccw, angle);
			cw = Mathf.Min(cw, angle);
			chestLeft = Mathf.Min(chestLeft, player.chest.position.x);
		}
		Assert.True(rope.ropeSwing.Energy > .3f);
		Assert.True(ccw > 5 && cw < -5);
		Assert.True(chestLeft < 3.5f);
		Assert.True(In(player, S.Ladder_Idle));

		// Jumping off, the rope's energy throws the player up.
		var energy = rope.ropeSwing.Energy;
		Input.Press(KeyCode.Space);
		World.RunUntil(() => In(player, S.Jump), 1);
		Input.Release(KeyCode.Space);
		Input.Release(KeyCode.RightArrow);
		Assert.True(player.physic.Velocity.y > 10 * energy);
		Assert.True(player.physic.Velocity.x > 5);
	}

	[Fact]
	public void LedgeGrabbedHungFromAndClimbed() { World.Run(Ledge); }
	static void Ledge()
	{
		var player = LoadLevel();
		// A wall 1.8 high from x 3: run against it and jump.
		Scenes.Block(new Vector2(3, 0), new Vector2(6, 1.8f));
		var hinge = player.ledgeHinge.GetComponent<HingeJoint2D>();
		var hands = player.fullBodyBipedIK.solver;
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.7f, 2);
		Input.Press(KeyCode.Space);
		var seen = Watch(player, () => In(player, S.Ledge_Idle));
		Input.Release(KeyCode.Space);
		Input.Release(KeyCode.RightArrow);
		Assert.Equal(new[] { S.Run, S.Jump, S.LedgeGrab, S.Ledge_Idle }, seen);

		// Hanging: the arm's joint holds the corner, the hands are on it either side, gravity is off.
		EngineHost.Run(.5f);
		Assert.True(In(player, S.Ledge_Idle));
		Assert.True(hinge.enabled);
		// (SetHandToTarget sets them 0.05 down and 0.05 back from the corner.)
		Assert.Equal(2.95f, hands.leftHandEffector.position.x, 3);
		Assert.Equal(1.75f, hands.leftHandEffector.position.y, 3);
		Assert.Equal(.28f, hands.leftHandEffector.position.z, 3);
		Assert.Equal(-.28f, hands.rightHandEffector.position.z, 3);
		Assert.True(hands.leftHandEffector.positionWeight > .9f);
		Assert.Equal(0f, player.body.gravityScale);
		Assert.Equal(2.75f, player.chest.position.x, 2);

		// Up climbs over the top, where the player stands with its hands free.
		Input.Press(KeyCode.UpArrow);
		seen = Watch(player, () => In(player, S.Idle), 2);
		Input.Release(KeyCode.UpArrow);
		Assert.Equal(new[] { S.Ledge_Idle, S.Ledge_Climb, S.Idle }, seen);
		Assert.False(hinge.enabled);
		Assert.Equal(0f, hands.leftHandEffector.positionWeight);
		EngineHost.Run(.5f);
		Assert.Equal(1.8f, player.transform.position.y, 2);
		Assert.True(player.transform.position.x > 3.1f);
	}

	[Fact]
	public void LedgeCaughtFallingThenLetGo() { World.Run(LedgeFall); }
	static void LedgeFall()
	{
		var player = LoadLevel();
		Scenes.Block(new Vector2(3, 0), new Vector2(6, 1.8f));
		// Dropped beside the wall, facing it, its top too high to step onto, the falling player
		// catches it. (From higher up it would step onto it.)
		player.transform.position = new Vector3(2.7f, 1.5f, 0);
		var seen = Watch(player, () => In(player, S.Ledge_Idle));
		Assert.Equal(new[] { S.Idle, S.Falling, S.LedgeGrab, S.Ledge_Idle }, seen);
		// Down lets go, and the ledge just left is not caught again on the way down.
		Input.Press(KeyCode.DownArrow);
		World.RunUntil(() => In(player, S.Falling), 1);
		Input.Release(KeyCode.DownArrow);
		seen = Watch(player, () => In(player, S.Idle));
		Assert.Equal(new[] { S.Falling, S.Grounded_Landing, S.Idle }, seen);
		Assert.Equal(0f, player.transform.position.y, 2);
	}

	[Fact]
	public void LeverPulledFiresItsTrigger() { World.Run(Lever); }
	static void Lever()
	{
		var player = LoadLevel();
		var lever = Scenes.BuildLever(new Vector2(3, 0));
		float firedAt = 0;
		lever.TriggerEnter += () => firedAt = Time.time;
		// Walking past it does nothing: only the pull button pulls it.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.3f, 2);
		Input.Release(KeyCode.RightArrow);
		World.RunUntil(() => In(player, S.Idle), 2);
		Assert.Equal(0f, firedAt);

		Input.Press(KeyCode.LeftShift);
		World.RunUntil(() => In(player, S.LeverPull), 1);
		Input.Release(KeyCode.LeftShift);
		var pulled = Time.time;
		Assert.True(lever.leverAnim.isPlaying);
		Assert.True(player.direction.IsFacingRight);
		// Its sound after 0.35 s, its trigger at 70 % of its one-second clip.
		World.RunUntil(() => Playing("Switch_Lever") == 1, 1);
		Assert.InRange(Time.time - pulled, .3f, .4f);
		World.RunUntil(() => firedAt > 0, 1);
		Assert.InRange(firedAt - pulled, .65f, .75f);
		// The player is over the lever's place, and lets go when the clip ends.
		Assert.Equal(lever.alignAt.position.x, player.chest.position.x, 2);
		World.RunUntil(() => !In(player, S.LeverPull), 1);
		Assert.False(lever.leverAnim.isPlaying);
	}

	[Fact]
	public void MovableObjectsPushedPulledAndEchoed() { World.Run(Push); }
	static void Push()
	{
		var player = LoadLevel();
		// A crate left to physics from x 3 to 4.
		var crate = Scenes.BuildMovable(new Vector2(3, 0), new Vector2(4, 1));
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.7f, 2);
		// Without the grab the player only stands against it.
		EngineHost.Run(.5f);
		Assert.Equal(3.5f, crate.transform.position.x, 2);
		// Holding pull, pushing moves it at half the running speed, and so does pulling.
		Input.Press(KeyCode.LeftShift);
		EngineHost.Run(1);
		Assert.True(In(player, S.Push_Pull));
		Assert.InRange(crate.transform.position.x, 4.9f, 5.5f);
		Assert.Equal(crate.transform.position.x - .75f, player.transform.position.x, 2);
		Input.Release(KeyCode.RightArrow);
		Input.Press(KeyCode.LeftArrow);
		EngineHost.Run(.5f);
		Assert.True(player.direction.IsFacingRight);
		Assert.InRange(crate.transform.position.x, 4.3f, 5f);
		// Let go, it stays, and the player walks away.
		Input.Release(KeyCode.LeftShift);
		World.RunUntil(() => !In(player, S.Push_Pull), 1);
		var left = crate.transform.position.x;
		EngineHost.Run(.5f);
		Assert.Equal(left, crate.transform.position.x);
		Assert.True(player.transform.position.x < left - 1.5f);

		// On the left, a box moved by script, whose moves are echoed the other way on another, up on a shelf.
		var box = Scenes.BuildMovable(new Vector2(-5, 0), new Vector2(-4, 1), MovableType.KinematicBox);
		var other = Scenes.BuildMovable(new Vector2(-9, 2), new Vector2(-8, 3), MovableType.KinematicBox);
		Scenes.BuildEcho(box, new[] { other }, new[] { true });
		// Past x -6 it may not go left.
		Scenes.BuildTransformer<Transformer_MovableObject>(new Vector2(-7, 0), new Vector2(-6, 2));
		World.RunUntil(() => player.transform.position.x < -3.6f, 4);
		Input.Release(KeyCode.LeftArrow);
		World.RunUntil(() => In(player, S.Idle), 1);
		Input.Press(KeyCode.LeftShift);
		World.RunUntil(() => In(player, S.Push_Pull), 1);
		var hold = player.transform.position.x - box.transform.position.x;
		Input.Press(KeyCode.LeftArrow);
		World.RunUntil(() => box.transform.position.x < -5.2f, 2);
		Assert.Equal(-8.5f - (box.transform.position.x + 4.5f), other.transform.position.x, 3);
		Assert.Equal(box.transform.position.x + hold, player.transform.position.x, 3);
		Assert.True(box.canMoveLeft);
		// Into the zone: it goes no further left, and the player it holds stays with it.
		World.RunUntil(() => !box.canMoveLeft, 1);
		var stopped = box.transform.position.x;
		EngineHost.Run(.5f);
		Assert.Equal(stopped, box.transform.position.x);
		Assert.Equal(stopped + hold, player.transform.position.x, 3);
		Input.Release(KeyCode.LeftArrow);
		Input.Release(KeyCode.LeftShift);
	}

	[Fact]
	public void JumpOnPlatformSinksThenFires() { World.Run(JumpOn); }
	static void JumpOn()
	{
		var player = LoadLevel();
		// A platform from x -1 to 1, its top 2 high, that sinks 0.5 on each of two hard landings,
		// then fires at the end of the second sink.
		var platform = Scenes.BuildJumpOn(new Vector2(-1, 1.5f), new Vector2(1, 2), new[] { .5f, .5f }, new[] { .3f, .3f }, 2);
		platform.triggerOnLastAnimEnd = true;
		int fired = 0;
		platform.TriggerEnter += () => fired++;
		player.transform.position = new Vector3(0, 4, 0);
		World.RunUntil(() => In(player, S.Grounded_Landing), 2);
		World.RunUntil(() => In(player, S.Idle), 2);
		Assert.Equal(1.25f, platform.transform.position.y, 2);
		Assert.Equal(1.5f, player.transform.position.y, 2);
		Assert.Equal(0, fired);

		Input.Press(KeyCode.Space);
		World.RunUntil(() => In(player, S.Jump), 1);
		Input.Release(KeyCode.Space);
		World.RunUntil(() => fired == 1, 3);
		Assert.Equal(.75f, platform.transform.position.y, 2);
		// No more after the set number.
		Input.Press(KeyCode.Space);
		World.RunUntil(() => In(player, S.Jump), 1);
		Input.Release(KeyCode.Space);
		World.RunUntil(() => In(player, S.Idle), 3);
		Assert.Equal(.75f, platform.transform.position.y, 2);
		Assert.Equal(1, fired);
	}

	[Fact]
	public void ToolTipShownInsideAndGoneOnceUnderstood() { World.Run(Tip); }
	static void Tip()
	{
		var player = LoadLevel();
		// A crate to push to x 6; the tip before it speaks while the crate is still in its place.
		var crate = Scenes.BuildMovable(new Vector2(3, 0), new Vector2(4, 1)).GetComponent<Collider2D>();
		var tip = Scenes.BuildToolTip<ToolTip>(new Vector2(1.5f, 0), new Vector2(2.5f, 2), crate);
		Scenes.BuildToolTipComplete(new Vector2(6, 0), new Vector2(7, 2), tip, crate);
		var zone = tip.GetComponent<BoxCollider2D>();
		Assert.False(tip.grab.activeSelf);

		// In: the hint and the keyboard's icon (no gamepad), and the zone widens.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => tip.grab.activeSelf, 2);
		Input.Release(KeyCode.RightArrow);
		Assert.True(tip.button_Windows.activeSelf);
		Assert.False(tip.button_Xbox.activeSelf || tip.pull.activeSelf);
		Assert.Equal(1.65f, zone.size.x);
		// Out (back left): all hidden, the zone as it was.
		Input.Press(KeyCode.LeftArrow);
		World.RunUntil(() => !tip.grab.activeSelf, 2);
		Input.Release(KeyCode.LeftArrow);
		Assert.False(tip.button_Windows.activeSelf);
		Assert.Equal(1f, zone.size.x);

		// In again with a gamepad, up to the crate: its icon; holding pull shows the pull hint.
		InControl.InputManager.ActiveDevice = new InControl.InputDevice("XBox 360 Controller");
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.7f, 2);
		Input.Release(KeyCode.RightArrow);
		Assert.True(tip.button_Xbox.activeSelf && !tip.button_Windows.activeSelf);
		Input.Press(KeyCode.LeftShift);
		EngineHost.Run(.2f);
		Assert.True(tip.pull.activeSelf);
		// Pushed to its place, the crate tells the tip it was understood: gone for good.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => tip.isActionUnderstood, 3);
		Assert.False(tip.grab.activeSelf || tip.pull.activeSelf || tip.button_Xbox.activeSelf);
		Input.Release(KeyCode.LeftShift);
		Input.Release(KeyCode.RightArrow);
		Input.Press(KeyCode.LeftArrow);
		World.RunUntil(() => player.transform.position.x < 1, 3);
		Input.Release(KeyCode.LeftArrow);
		Assert.False(tip.grab.activeSelf);
		// Until a reset (as after a death, which also puts the crate back): it speaks again.
		crate.transform.position = new Vector3(3.5f, .5f, 0);
		ResetManager.Instance.ResetAll();
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => tip.grab.activeSelf, 2);
		Input.Release(KeyCode.RightArrow);
		// The crate taken away while the player is inside: walking out still hides it all.
		crate.transform.position = new Vector3(10, .5f, 0);
		Input.Press(KeyCode.LeftArrow);
		World.RunUntil(() => player.transform.position.x < .5f, 3);
		Input.Release(KeyCode.LeftArrow);
		Assert.False(tip.grab.activeSelf || tip.button_Xbox.activeSelf);
		Assert.Equal(1f, zone.size.x);
	}

	[Fact]
	public void ToolTipBaseAndJumpShowTheGamepadsIcon() { World.Run(Tips); }
	static void Tips()
	{
		var player = LoadLevel();
		InControl.InputManager.ActiveDevice = new InControl.InputDevice("PlayStation 4 Controller");
		var tip = Scenes.BuildToolTip<ToolTip_Base>(new Vector2(2, 0), new Vector2(3, 2));
		var jump = Scenes.BuildToolTip<ToolTip_Jump>(new Vector2(6, 0), new Vector2(7, 2));
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => tip.grab.activeSelf, 2);
		Assert.True(tip.button_Ps3.activeSelf && !tip.button_Xbox.activeSelf);
		World.RunUntil(() => !tip.grab.activeSelf, 2);
		Assert.False(tip.button_Ps3.activeSelf);
		World.RunUntil(() => jump.button_Ps3.activeSelf, 2);
		Assert.False(jump.button_Xbox.activeSelf || jump.button_Windows.activeSelf);
		Assert.True(jump.en_console.gameObject.activeSelf && !jump.en_desktop.gameObject.activeSelf);
		World.RunUntil(() => !jump.button_Ps3.activeSelf, 2);
		Input.Release(KeyCode.RightArrow);
	}

	[Fact]
	public void LadderCatchesAFallButNotTheFallLeavingIt() { World.Run(LadderFall); }
	static void LadderFall()
	{
		var player = LoadLevel();
		// A ladder 8 high at x 3; the player dropped from above its top is caught falling.
		Scenes.BuildLadder(new Vector2(3, 8), 8);
		player.transform.position = new Vector3(3, 9, 0);
		var seen = Watch(player, () => In(player, S.Ladder_Idle));
		Assert.Equal(new[] { S.Idle, S.Falling, S.Ladder_Grab, S.Ladder_Idle }, seen);
		Assert.Equal(7.65f, player.chest.position.y, 2);
		// Jumping with no direction lets go; falling along it, the player is caught again only
		// once it has fallen 3.
		var from = player.transform.position.y;
		Input.Press(KeyCode.Space);
		World.RunUntil(() => In(player, S.Falling), 1);
		Input.Release(KeyCode.Space);
		seen = Watch(player, () => In(player, S.Ladder_Idle));
		Assert.Equal(new[] { S.Falling, S.Ladder_Grab, S.Ladder_Idle }, seen);
		Assert.InRange(from - player.transform.position.y, 3, 3.5f);
	}

	[Fact]
	public void TransformersHideSilenceAndLetThroughWhatFallsInThem() { World.Run(Transformers); }
	static void Transformers()
	{
		LoadLevel();
		// Two props fall onto a plank 1.2 high. Over the plank, the first one falls through a zone
		// that lets it through the plank, then one that hides it.
		var plank = Scenes.Block(new Vector2(6, 1), new Vector2(14, 1.2f)).GetComponent<Collider2D>();
		var first = Scenes.BuildProp(new Vector2(7.7f, 5), new Vector2(8.3f, 5.6f));
		var second = Scenes.BuildProp(new Vector2(11.7f, 5), new Vector2(12.3f, 5.6f));
		var through = Scenes.BuildTransformer<Transformer_Collisions>(new Vector2(7, 3.5f), new Vector2(9, 4), first.GetComponent<Collider2D>());
		through.ignoreCollision = new[] { plank };
		var hide = Scenes.BuildTransformer<Transformer>(new Vector2(7, 2), new Vector2(9, 3));
		hide.setVisibility = true;
		var sound = first.GetComponent<AudioPlayOnGroundImpact>();
		World.RunUntil(() => first.transform.position.y < .5f, 2);
		EngineHost.Run(.1f);
		Assert.Equal(.3f, first.transform.position.y, 2);
		Assert.Equal(1.5f, second.transform.position.y, 2);
		Assert.False(first.GetComponent<MeshRenderer>().enabled);
		Assert.True(second.GetComponent<MeshRenderer>().enabled);
		// Only the second one was heard landing.
		Assert.False(sound.isActive);
		var heard = UnityEngine.Object.FindObjectsOfType<AudioSpawn>().Where(a => a.IsActive && a.name.EndsWith("Collide_Metal1")).ToArray();
		Assert.Equal(12f, heard.Single().transform.position.x, 2);

		// Resetting all gives the plank back to the first, even after its zone was turned off and
		// on; a checkpoint reset puts it back up, hidden and held still until a transformer lets it
		// go, its sound ready again.
		through.gameObject.SetActive(false);
		through.gameObject.SetActive(true);
		ResetManager.Instance.ResetAll();
		Assert.False(Physics2D.GetIgnoreCollision(first.GetComponent<Collider2D>(), plank));
		ResetManager.Instance.ResetCheckPoint(CheckPointManager.Instance.GetCurrentCheckPoint());
		Assert.Equal(5.3f, first.transform.position.y, 2);
		Assert.True(first.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(sound.isActive);
	}

	[Fact]
	public void JumpOnPlatformCountsHardLandingsOnlyAndTurns() { World.Run(JumpOnTurn); }
	static void JumpOnTurn()
	{
		var player = LoadLevel();
		// A platform flush with the floor from x 2 to 4 that turns 10° on each hard landing.
		var platform = Scenes.BuildJumpOn(new Vector2(2, -.5f), new Vector2(4, 0), new[] { 10f, 10f }, new[] { .3f, .3f }, 2, true);
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.8f, 2);
		Input.Release(KeyCode.RightArrow);
		World.RunUntil(() => In(player, S.Idle), 2);
		EngineHost.Run(.3f);
		Assert.Equal(0f, platform.transform.eulerAngles.z);
		Input.Press(KeyCode.Space);
		World.RunUntil(() => In(player, S.Jump), 1);
		Input.Release(KeyCode.Space);
		World.RunUntil(() => In(player, S.Grounded_Landing), 2);
		EngineHost.Run(.5f);
		Assert.Equal(350f, platform.transform.eulerAngles.z, 1);
	}
}
