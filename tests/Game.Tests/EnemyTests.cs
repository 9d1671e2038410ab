using System;
using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// The creatures, each added to a level built by the start's builder, with the player.
/// </summary>
public class EnemyTests
{
	static CheckPoint LevelCheckPoint(int number)
	{
		return GameObject.Find(LevelName.Act1_Chapter1.ToString()).transform.Find("CheckPoint_" + number).GetComponent<CheckPoint>();
	}

	/// <summary>Moves the player there and runs two frames, so that a physics step sees it.</summary>
	static void Put(EntityPlayer player, float x)
	{
		player.transform.position = new Vector3(x, 0, 0);
		EngineHost.Frame();
		EngineHost.Frame();
	}

	[Fact]
	public void RockBeetleWalksItsPathAttacksAndResets() { World.Run(Beetle); }
	static void Beetle()
	{
		var player = LoadLevel();
		var beetle = Scenes.BuildBeetleRock(new Vector3(6, 0, 0));
		Func<AIStateType_BeetleRock> state = () => beetle.fsm.GetCurrentState().ID;
		var home = beetle.moveMe.position;

		// Into the path detector: the beetle walks out, waits, walks back and, the player being left of
		// the rock, goes idle again.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => state() == AIStateType_BeetleRock.MoveOnPath, 2);
		Input.Release(KeyCode.RightArrow);
		Assert.True(beetle.animPath.IsPlaying("Walk"));
		var walked = Time.time;
		var seen = Watch(state, () => state() == AIStateType_BeetleRock.Idle, 12);
		Assert.Equal(new[] { AIStateType_BeetleRock.MoveOnPath, AIStateType_BeetleRock.Idle }, seen);
		// 1 s out at 0.4 speed, 3.5 s of wait, 1 s back at 0.25 speed.
		Assert.Equal(10f, Time.time - walked, 0);
		Assert.True(beetle.animPath.IsPlaying("Idle"));

		// On past the rock into the attack detector: the beetle lunges onto the player and its jaws
		// take it; the respawn puts the beetle back home, idle.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => state() == AIStateType_BeetleRock.Attack, 3);
		Input.Release(KeyCode.RightArrow);
		World.RunUntil(() => player.IsGameOver(), 1);
		Assert.Equal(AIStateType_Player.GameOver_Ragdoll, player.GetCurrentStateEnum());
		EngineHost.Run(.5f);
		Assert.Equal(player.transform.position.x, beetle.moveMe.position.x, 2);
		Assert.Equal(.4f, beetle.moveMe.position.y, 2);
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 3);
		Assert.Equal(AIStateType_BeetleRock.Idle, state());
		Assert.Equal(home, beetle.moveMe.position);
		Assert.Equal(0f, player.transform.position.x, 2);
	}

	[Fact]
	public void BabyBatRaisesOneFlagPerStateAndWakesUpToFly() { World.Run(Bat); }
	static void Bat()
	{
		LoadLevel();
		var bat = Scenes.BuildBabyBat(new Vector3(3, 2, 0));
		var animator = bat.GetComponent<Animator>();
		Func<string[]> flags = () => Enum.GetNames(typeof(AIStateType_BabyBat)).Where(animator.GetBool).ToArray();
		Assert.Equal(new[] { "Sleep" }, flags());

		bat.fsm.ChangeState(AIStateType_BabyBat.WakeUp);
		var woke = Time.time;
		Assert.Equal(new[] { "WakeUp" }, flags());
		World.RunUntil(() => bat.fsm.GetCurrentState().ID == AIStateType_BabyBat.Fly, 3);
		Assert.Equal(2f, Time.time - woke, 1);
		Assert.Equal(new[] { "Fly" }, flags());

		foreach (var next in new[] { AIStateType_BabyBat.PrepareAttack, AIStateType_BabyBat.Attack, AIStateType_BabyBat.Die }) {
			bat.fsm.ChangeState(next);
			Assert.Equal(new[] { next.ToString() }, flags());
		}
	}

	[Fact]
	public void ScrapperAttacksEscapesComesBackElectrocutesThePlayerAndResets() { World.Run(Scrapper); }
	static void Scrapper()
	{
		var player = LoadLevel();
		var scrapper = Scenes.BuildScrapper<ScrapperSequence>(new Vector3(35, 0, 0),
			LevelCheckPoint(4), LevelCheckPoint(5), LevelCheckPoint(6), LevelCheckPoint(8));
		Func<AIStateType_Scrapper> state = () => scrapper.fsm.GetCurrentState().ID;
		// The level starts at its first checkpoint, as the menu starts it: unsolved.
		ResetManager.Instance.ResetCheckPoint(LevelCheckPoint(1).GetCheckPointId());
		Assert.Equal(AIStateType_Scrapper.A_Idle, state());
		Assert.Equal(scrapper.cratePosA.position, scrapper.crate.position);
		Assert.True(LevelCheckPoint(4).gameObject.activeSelf);

		// Attack A: the claw is live for 1.25 s.
		Put(player, 31.5f);
		Assert.Equal(AIStateType_Scrapper.A_Attack, state());
		Assert.True(scrapper.colliderAttackClaw.activeSelf);
		EngineHost.Run(1.3f);
		Assert.False(scrapper.colliderAttackClaw.activeSelf);

		// Switch A shocks it; it escapes and hides, and the checkpoint after the escape takes over.
		Put(player, 37.5f);
		Assert.Equal(AIStateType_Scrapper.A_Electrocuted, state());
		Assert.True(World.Logged("ACH_SHOCKTHERAPY"));
		World.RunUntil(() => state() == AIStateType_Scrapper.Hidden, 3);
		Assert.Equal(new Vector3(10, 10, 0), scrapper.rootMove.localPosition);
		Assert.False(LevelCheckPoint(4).gameObject.activeSelf);
		Assert.True(LevelCheckPoint(5).gameObject.activeSelf);
		Assert.Equal(LevelCheckPoint(5).GetCheckPointId(), player.GetSpawnPoint());

		// It comes back to B, attacks there, is shocked by switch B, and is back to idle 8.5 s after
		// the player has left the switch, plus its 0.35 s fade.
		Put(player, 44);
		var seen = Watch(state, () => state() == AIStateType_Scrapper.B_Idle, 2);
		Assert.Equal(new[] { AIStateType_Scrapper.B_Land, AIStateType_Scrapper.B_Idle }, seen);
		Put(player, 49);
		Assert.Equal(AIStateType_Scrapper.B_Attack, state());
		EngineHost.Run(1.3f);
		Put(player, 56);
		Assert.Equal(AIStateType_Scrapper.B_Electrocuted, state());
		Put(player, 52);
		var left = Time.time;
		World.RunUntil(() => state() == AIStateType_Scrapper.B_Idle, 10);
		Assert.Equal(8.85f, Time.time - left, 1);

		// Attack C electrocutes the player; it comes back at the checkpoint after the escape, where
		// the scrapper hides and the crate is at B.
		Put(player, 59);
		Assert.Equal(AIStateType_Scrapper.C_Attack, state());
		Assert.Equal(AIStateType_Player.GameOver_Electricity, player.GetCurrentStateEnum());
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 3);
		Assert.Equal(AIStateType_Scrapper.Hidden, state());
		Assert.Equal(scrapper.cratePosB.position, scrapper.crate.position);
		Assert.Equal(40f, player.transform.position.x, 2);
	}

	[Fact]
	public void OldScrapperEscapesOnTimersAndGrabsThePlayer() { World.Run(OldScrapper); }
	static void OldScrapper()
	{
		var player = LoadLevel();
		var scrapper = Scenes.BuildScrapper<ScrapperSequence_Old>(new Vector3(35, 0, 0),
			LevelCheckPoint(4), LevelCheckPoint(5), LevelCheckPoint(6), LevelCheckPoint(8));
		ResetManager.Instance.ResetCheckPoint(LevelCheckPoint(1).GetCheckPointId());
		Assert.Equal(new Vector3(35, 0, 0), scrapper.rootMove.position);

		// Standing in attack A, the claw attacks; switch A starts the escape, which ends, once the
		// 3.6 s attack is over, with the scrapper hidden and the checkpoint after it the spawn point.
		Put(player, 31.5f);
		Assert.True(scrapper.animScrapper.IsPlaying("Attack"));
		Assert.True(scrapper.colliderAttackClaw.activeSelf);
		Put(player, 37.5f);
		Assert.True(scrapper.animScrapper.IsPlaying("Escape"));
		var hit = Time.time;
		World.RunUntil(() => scrapper.rootMove.position.x < -1000, 4);
		Assert.Equal(3.6f, Time.time - hit, 1);
		Assert.True(LevelCheckPoint(5).gameObject.activeSelf);
		Assert.Equal(LevelCheckPoint(5).GetCheckPointId(), player.GetSpawnPoint());

		// It comes back to B; in attack C it grabs the player, who comes back 5 s later at the
		// checkpoint after the escape, with the scrapper hidden again.
		Put(player, 44);
		Assert.Equal(new Vector3(52.544f, .3592f, 0), scrapper.rootMove.position);
		Put(player, 59);
		Assert.Equal(AIStateType_Player.Grabbed, player.GetCurrentStateEnum());
		Assert.True(player.IsGameOver());
		var grabbed = Time.time;
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 6);
		Assert.Equal(5f, Time.time - grabbed, 1);
		Assert.Equal(40f, player.transform.position.x, 2);
		Assert.True(scrapper.rootMove.position.x < -1000);
		Assert.Equal(scrapper.cratePosB.position, scrapper.crate.position);
	}
}
