using System;
using System.Collections.Generic;
using Synobex;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// The player's jobs, each in a level built by the start's builder and driven by keys.
/// </summary>
public class PlayerTests
{
	[Fact]
	public void GroundWalkRunTurnStepOverAndSlide() { World.Run(Ground); }
	static void Ground()
	{
		var player = LoadLevel();
		// A block to step up on, 0.9 high from x 3 to 5; further on, a 45° slope of small steps from 3 high down to the floor.
		Scenes.Block(new Vector2(3, 0), new Vector2(5, .9f));
		for (int i = 0; i < 30; i++) Scenes.Block(new Vector2(20 + i * .1f, 0), new Vector2(20.1f + i * .1f, 3 - i * .1f));
		EngineHost.Run(0.5f);
		Assert.True(In(player, AIStateType_Player.Idle));
		Assert.Equal(0f, player.transform.position.y, 2);

		// Left: walking turns the player and runs it left; let go and it stops.
		Input.Press(KeyCode.LeftArrow);
		var seen = Watch(player, () => player.physic.Velocity.x < -3, 2);
		Assert.Equal(new[] { AIStateType_Player.Idle, AIStateType_Player.Walk, AIStateType_Player.Run }, seen);
		Assert.False(player.direction.IsFacingRight);
		Input.Release(KeyCode.LeftArrow);
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 1);
		EngineHost.Run(0.2f);
		Assert.Equal(0f, player.physic.Velocity.x);

		// Right: run at the block, jump near it and step over its edge onto it.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.1f, 3);
		Assert.True(player.direction.IsFacingRight);
		Input.Press(KeyCode.Space);
		seen = Watch(player, () => player.transform.position.x > 3.3f && In(player, AIStateType_Player.Run), 3);
		Input.Release(KeyCode.Space);
		Assert.Contains(AIStateType_Player.StepOver, seen);
		Assert.Equal(.9f, player.transform.position.y, 2);

		Input.Release(KeyCode.RightArrow);
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 1);

		// Put down on the slope (2.3 high at x 21), the player slides down to its last steps and stands there.
		player.transform.position = new Vector3(21, 3, 0);
		seen = Watch(player, () => In(player, AIStateType_Player.Idle) && player.transform.position.x > 22.5f, 5);
		Assert.Equal(new[] { AIStateType_Player.Idle, AIStateType_Player.Falling, AIStateType_Player.Sliding }, seen.GetRange(0, 3));
		Assert.True(player.transform.position.y < .3f);
	}

	[Fact]
	public void JumpFallAndLand() { World.Run(Air); }
	static void Air()
	{
		var player = LoadLevel();
		// Standing still, the jump goes straight up with the full force: 16 on a body of mass 2.
		Input.Press(KeyCode.Space);
		var seen = Watch(player, () => In(player, AIStateType_Player.Grounded_Landing), 3);
		Input.Release(KeyCode.Space);
		seen.AddRange(Watch(player, () => In(player, AIStateType_Player.Idle), 1));
		seen.RemoveAt(seen.Count - 2);
		Assert.Equal(new[] { AIStateType_Player.Idle, AIStateType_Player.Jump, AIStateType_Player.Falling,
			AIStateType_Player.Grounded_Landing, AIStateType_Player.Idle }, seen);
		Assert.Equal(0f, player.transform.position.x, 2);

		// Running, the jump carries on forward, and the player lands running.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => In(player, AIStateType_Player.Run) && player.physic.Velocity.x > 3.5f, 2);
		var from = player.transform.position.x;
		Input.Press(KeyCode.Space);
		World.RunUntil(() => In(player, AIStateType_Player.Jump), 1);
		Input.Release(KeyCode.Space);
		Assert.True(player.physic.Velocity.y > 7);
		seen = Watch(player, () => In(player, AIStateType_Player.Run), 3);
		Input.Release(KeyCode.RightArrow);
		Assert.Contains(AIStateType_Player.Falling, seen);
		Assert.Contains(AIStateType_Player.Grounded_Landing, seen);
		Assert.True(player.transform.position.x - from > 3);
		Assert.Equal(0f, player.transform.position.y, 2);
	}

	[Fact]
	public void SwimAndLeaveTheWater() { World.Run(Swim); }
	static void Swim()
	{
		var player = LoadLevel();
		// A pool 3 deep from x 2 to 8, cut into the floor, with its bottom below.
		Scenes.Block(new Vector2(2, -3.5f), new Vector2(8, -3));
		foreach (var floor in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>()) {
			if (floor.name == "Floor") floor.enabled = false;
		}
		Scenes.Block(new Vector2(-10, -3), new Vector2(2, 0));
		Scenes.Block(new Vector2(8, -3), new Vector2(150, 0));
		Scenes.Water(new Vector2(2, -3), new Vector2(8, -.2f));

		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.waterScan.isInWater, 3);
		Input.Release(KeyCode.RightArrow);
		World.RunUntil(() => In(player, AIStateType_Player.Swim_Idle), 1);
		Assert.Equal(.2f, player.body.gravityScale);

		// Moving in the water, then a dash on the jump button.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => In(player, AIStateType_Player.Swim_Move), 1);
		Input.Press(KeyCode.Space);
		World.RunUntil(() => In(player, AIStateType_Player.Swim_Dash), 1);
		Input.Release(KeyCode.Space);

		// Up and on to the right: out by the surface with a jump, then on the bank.
		Input.Press(KeyCode.UpArrow);
		var seen = Watch(player, () => player.transform.position.x > 8.3f && In(player, AIStateType_Player.Run), 6);
		Input.Release(KeyCode.UpArrow);
		Input.Release(KeyCode.RightArrow);
		Assert.Contains(AIStateType_Player.Jump, seen);
		Assert.False(player.waterScan.isInWater);
		Assert.Equal(2f, player.body.gravityScale);
		Assert.Equal(0f, player.transform.position.y, 2);
	}

	[Fact]
	public void HelplessFollowsWhatCarriesIt() { World.Run(Carried); }
	static void Carried()
	{
		var player = LoadLevel();
		var carrier = new GameObject("Carrier").transform;
		carrier.position = new Vector3(0, 1, 0);
		player.ChangeState(AIStateType_Player.Helpless, carrier);
		var offset = player.chest.position - carrier.position;
		for (int i = 0; i < 60; i++) {
			carrier.position += new Vector3(.05f, .03f, 0);
			EngineHost.Frame();
		}
		Assert.True(In(player, AIStateType_Player.Helpless));
		Assert.Equal(carrier.position.x + offset.x, player.chest.position.x, 3);
		Assert.Equal(carrier.position.y + offset.y, player.chest.position.y, 3);

		// Let go, it falls back to the floor.
		player.ChangeState(AIStateType_Player.Falling);
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 3);
		Assert.Equal(0f, player.transform.position.y, 2);
	}

	[Fact]
	public void HurtKillsAndRespawnsAtTheLastCheckPoint() { World.Run(Death); }
	static void Death()
	{
		var player = LoadLevel();
		// Walk over the second checkpoint (x 10) into a hurt trigger at x 13.
		var hurt = new GameObject("Hurt").AddComponent<Trigger_HurtPlayer>();
		hurt.hurtType = HurtType.Explode;
		hurt.transform.position = new Vector3(13, 1, 0);
		hurt.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		Input.Press(KeyCode.RightArrow);
		var seen = Watch(player, () => player.IsGameOver(), 6);
		Input.Release(KeyCode.RightArrow);
		Assert.True(In(player, AIStateType_Player.GameOver_Explosion));
		var checkPoint = CheckPointManager.Instance.GetCurrentCheckPoint();
		Assert.Equal(Zone._2, checkPoint.GetZone());
		Assert.Equal(Zone._2, SaveManager.Instance.currentZone);

		// Not even a jump gets the player out of a death; then it comes back whole at the checkpoint.
		player.ChangeState(AIStateType_Player.Jump);
		Assert.True(player.IsGameOver());
		var teleported = false;
		player.OnTeleport += (sender, e) => teleported = true;
		seen = Watch(player, () => In(player, AIStateType_Player.Idle), 3);
		Assert.Equal(new[] { AIStateType_Player.GameOver_Explosion, AIStateType_Player.Idle }, seen);
		Assert.Equal(AIStateType_Player.Void, player.GetPreviousState().ID);
		Assert.True(teleported);
		Assert.Equal(10f, player.transform.position.x, 2);
		Assert.Equal(0f, player.transform.position.y, 2);
		Assert.False(player.body.isKinematic);
	}
}
