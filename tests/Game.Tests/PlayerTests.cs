using System;
using System.Collections.Generic;
using Synobex;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's jobs, each in a level built by the start's builder and driven by keys.
/// </summary>
public class PlayerTests
{
	static EntityPlayer LoadLevel()
	{
		EngineHost.LoadScene(LevelName.Act1_Chapter1.ToString());
		var player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle);
		return player;
	}

	/// <summary>Runs frames until the condition holds, noting every state the player goes through.</summary>
	static List<AIStateType_Player> Watch(EntityPlayer player, Func<bool> until, float seconds = 5)
	{
		var seen = new List<AIStateType_Player> { player.GetCurrentStateEnum() };
		World.RunUntil(() => {
			var state = player.GetCurrentStateEnum();
			if (seen[seen.Count - 1] != state) { seen.Add(state); Console.WriteLine(Time.time + " " + state + " " + player.transform.position + " v " + player.physic.Velocity + " k " + player.body.isKinematic + " g " + player.body.gravityScale + " touch " + player.groundScan.IsTouchingGround()); }
			return until();
		}, seconds);
		return seen;
	}

	static bool In(EntityPlayer player, AIStateType_Player state)
	{
		return player.GetCurrentStateEnum() == state;
	}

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
}
