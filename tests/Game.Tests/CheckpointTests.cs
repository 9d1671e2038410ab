using System;
using System.IO;
using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Checkpoints, the reset of the world to a checkpoint, deaths and respawn, and the state-change
/// and level-load triggers, in a level built as the start builds it.
/// </summary>
public class CheckpointTests
{
	static T Zone<T>(Vector3 at, Vector2 size) where T : Component
	{
		T component = null;
		World.Build(() => {
			component = new GameObject(typeof(T).Name).AddComponent<T>();
			component.transform.position = at;
			var area = component.gameObject.AddComponent<BoxCollider2D>();
			area.isTrigger = true;
			area.size = size;
		});
		return component;
	}

	static void WalkRightUntil(Func<bool> condition)
	{
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(condition, 5);
		Input.Release(KeyCode.RightArrow);
	}

	[Fact]
	public void CheckPointReachedIsRecordedAndSaved() { World.Run(CheckPointReached); }
	static void CheckPointReached()
	{
		// In the editor, with the debug settings' checkpoint log on.
		EngineHost.IsEditor = true;
		World.Build(() => new GameObject("GameManager").AddComponent<GameManager>().logCheckPoints = true);
		var player = LoadLevel();
		WalkRightUntil(() => player.transform.position.x > Scenes.CheckPointSpacing + 1);

		Assert.True(World.Logged("New checkpoint: _1\r\n_1\r\n_2"));
		Assert.Equal(Synobex.Zone._2, CheckPointManager.Instance.GetCurrentCheckPoint().GetZone());
		Assert.Equal(Synobex.Zone._2, SaveManager.Instance.currentZone);
		Assert.Equal(Synobex.Zone._2, SaveManager.Instance.maxZone);
		SaveManager.Instance.Save();
		Assert.Contains("XY24772=513", File.ReadAllLines(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")));
	}

	[Fact]
	public void RespawnResetsTheWorldToTheCheckPointReached() { World.Run(Respawn); }
	static void Respawn()
	{
		var player = LoadLevel();
		// A trigger that fires once until reset, one never reset, and the lava-temple gate, solved
		// at the second checkpoint.
		var always = Zone<Trigger>(new Vector3(5, 1, 0), new Vector2(1, 4));
		var never = Zone<Trigger>(new Vector3(6, 1, 0), new Vector2(1, 4));
		never.resetType = ResetMe_CheckPoint.ResetType.Never;
		int alwaysFired = 0, neverFired = 0;
		always.TriggerEnter += () => alwaysFired++;
		never.TriggerEnter += () => neverFired++;
		CheckIfPuzzleSolved_Lavatemple gate = null;
		var second = UnityEngine.Object.FindObjectsOfType<CheckPoint>().Single(c => c.zone == Synobex.Zone._2);
		World.Build(() => {
			gate = new GameObject("LavaTemple").AddComponent<CheckIfPuzzleSolved_Lavatemple>();
			gate.transform.position = new Vector3(0, -50, 0);
			Scenes.Fill(gate);
			gate.checkPointsSolved = new[] { second };
		});
		var hurt = Zone<Trigger_HurtPlayer>(new Vector3(13, 1, 0), new Vector2(1, 4));
		hurt.hurtType = HurtType.Ragdoll;

		// Past both triggers and the second checkpoint into the hurt zone, back after the death.
		WalkRightUntil(() => player.IsGameOver());
		Assert.Equal(1, alwaysFired);
		Assert.Equal(1, neverFired);
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 5);
		Assert.Equal(new Vector3(0, -25, 0), gate.transform.localPosition);
		Assert.False(gate.checkpoint_Unsolved00.activeSelf);

		// Walking back over the triggers: only the reset one fires again.
		Input.Press(KeyCode.LeftArrow);
		World.RunUntil(() => player.transform.position.x < 4, 5);
		Input.Release(KeyCode.LeftArrow);
		Assert.Equal(2, alwaysFired);
		Assert.Equal(1, neverFired);

		// A new game from the first checkpoint: the gate is unsolved.
		ResetManager.Instance.ResetAll();
		ResetManager.Instance.ResetCheckPoint(CheckPointManager.Instance.GetCheckPoint(Act._1, Chapter._1, Synobex.Zone._1));
		Assert.Equal(Vector3.zero, gate.transform.localPosition);
		Assert.True(gate.checkpoint_Unsolved00.activeSelf);
	}

	[Fact]
	public void EveryHurtAndFallEndsInItsDeathThenRespawn() { World.Run(Deaths); }
	static void Deaths()
	{
		var player = LoadLevel();
		var fader = UnityEngine.Object.FindObjectOfType<FaderInOut>();
		// A moving line pin with no ground within reach below: the ragdoll death instead.
		var midAir = Zone<Trigger_HurtPlayer>(new Vector3(0, 15, 0), new Vector2(2, 4));
		midAir.hurtType = HurtType.MovingLinePin;
		player.transform.position = new Vector3(0, 15, 0);
		World.RunUntil(() => player.IsGameOver(), 1);
		Assert.Equal(AIStateType_Player.GameOver_Ragdoll, player.GetCurrentStateEnum());
		UnityEngine.Object.Destroy(midAir.gameObject);
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 5);

		var tip = GameObject.Find("_MovingLinePinTracker").transform;
		foreach (HurtType hurtType in Enum.GetValues(typeof(HurtType))) {
			var at = player.transform.position + new Vector3(0, 1, 0);
			Trigger_HurtPlayer hurt = null;
			World.Build(() => {
				// A bomb hurts only under a parent; this one has no animation, so it always does.
				var parent = new GameObject("Bomb");
				hurt = new GameObject("Hurt_" + hurtType).AddComponent<Trigger_HurtPlayer>();
				hurt.transform.SetParent(parent.transform);
				hurt.transform.position = at;
				var area = hurt.gameObject.AddComponent<BoxCollider2D>();
				area.isTrigger = true;
				area.size = new Vector2(2, 4);
				hurt.hurtType = hurtType;
			});
			World.RunUntil(() => player.IsGameOver(), 1);
			var death = Enum.GetName(typeof(AIStateType_PlayerHurt), (AIStateType_PlayerHurt)player.GetCurrentStateEnum());
			Assert.True(death != null, hurtType + " led to " + player.GetCurrentStateEnum());
			UnityEngine.Object.Destroy(hurt.transform.parent.gameObject);
			World.RunUntil(() => fader.foreground.activeSelf, 5);
			// The moving line pin's tip zigzags upward: it never drops.
			float tipY = tip.position.y;
			World.RunUntil(() => {
				Assert.True(tip.position.y > tipY - .01f, hurtType + ": the tip dropped");
				tipY = tip.position.y;
				return player.GetCurrentStateEnum() == AIStateType_Player.Idle;
			}, 5);
		}
		Assert.Equal(Enum.GetValues(typeof(HurtType)).Length + 1, EngineHost.Log.Count(l => l == "Stat STAT_GAMEOVER = 1"));

		// A fall of more than 8 kills on landing; a fall through the world kills on its way.
		player.transform.position = new Vector3(3, 12, 0);
		World.RunUntil(() => player.IsGameOver(), 3);
		Assert.Equal(AIStateType_Player.GameOver_Fall, player.GetCurrentStateEnum());
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 5);
		player.transform.position = new Vector3(-30, 5, 0);
		World.RunUntil(() => player.IsGameOver(), 6);
		Assert.Equal(AIStateType_Player.GameOver_FallThrough, player.GetCurrentStateEnum());
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 5);
		Assert.Equal(0f, player.transform.position.x, 1);
	}

	[Fact]
	public void StateChangeAndLoadLevelTriggers() { World.Run(Triggers); }
	static void Triggers()
	{
		var player = LoadLevel();
		var load = Zone<Trigger_LoadLevel>(new Vector3(3, 1, 0), new Vector2(1, 4));
		load.loadLevel = LevelName.Act1_Chapter2;
		var change = Zone<Trigger_StateChange>(new Vector3(6, 1, 0), new Vector2(1, 4));
		change.newState = AIStateType_Player.GameOver_Panic;
		change.elevator = Zone<MoveToNavpoints>(new Vector3(6, 5, 0), Vector2.one);
		change.elevator.navpoints = new[] { player.transform };

		WalkRightUntil(() => player.transform.position.x > 4);
		Assert.True(LevelManager.IsLevelLoaded(LevelName.Act1_Chapter2));
		EngineHost.Run(0.1f);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<CheckPoint>(), c => c.chapter == Chapter._2);

		var elevatorAt = change.elevator.transform.position;
		WalkRightUntil(() => player.IsGameOver());
		Assert.Equal(AIStateType_Player.GameOver_Panic, player.GetCurrentStateEnum());
		EngineHost.Run(0.5f);
		Assert.NotEqual(elevatorAt, change.elevator.transform.position);
		var pausedAt = change.elevator.transform.position;
		EngineHost.Run(0.5f);
		Assert.Equal(pausedAt, change.elevator.transform.position);
	}
}
