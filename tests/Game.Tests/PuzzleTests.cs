using System;
using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;

/// <summary>
/// The puzzles and moving props, each in the first level built as the start builds it with the
/// puzzle's objects added (one scene, so every object exists before any Awake), the loop running.
/// </summary>
public class PuzzleTests
{
	static EntityPlayer Load(Action addObjects)
	{
		World.Build(() => {
			Scenes.BuildLevel(LevelName.Act1_Chapter1);
			addObjects();
		});
		var player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle);
		// The player has stood in the first checkpoint since the first physics step.
		EngineHost.Run(.1f);
		return player;
	}

	static void ResetTo(CheckPoint checkPoint)
	{
		ResetManager.Instance.ResetCheckPoint(checkPoint.GetCheckPointId());
	}

	/// <summary>Whether a sound of that name is spawned and playing.</summary>
	static bool Playing(Enum sound)
	{
		return UnityEngine.Object.FindObjectsOfType<AudioSpawn>().Any(s => s.name.EndsWith("_" + sound) && s.IsActive && s.audioSource.isPlaying);
	}

	/// <summary>The colours in the slots, row by row from the top, read from where the tiles are.</summary>
	static string Layout(GameObject[][] colours, int rows, int columns, Func<Vector3, int> row, Func<Vector3, int> column)
	{
		var grid = new char[rows, columns];
		for (int c = 0; c < colours.Length; c++) {
			foreach (var tile in colours[c]) grid[row(tile.transform.localPosition), column(tile.transform.localPosition)] = (char)('0' + c);
		}
		var text = "";
		for (int r = 0; r < rows; r++) {
			if (r > 0) text += "/";
			for (int k = 0; k < columns; k++) text += grid[r, k];
		}
		return text;
	}

	static string Layout(CheckIfPuzzleSolved_Elevator_3x3 p)
	{
		return Layout(new[] { p.color0, p.color1, p.color2 }, 3, 3, v => 2 - Mathf.RoundToInt(v.y), v => Mathf.RoundToInt(v.x));
	}

	/// <summary>Whether the tiles blink: over half a second they are all hidden at some frame and all shown at another.</summary>
	static bool Blinks(params GameObject[][] colours)
	{
		var tiles = colours.SelectMany(c => c).ToArray();
		bool hidden = false, shown = false;
		for (int i = 0; i < 30; i++) {
			EngineHost.Frame();
			hidden |= tiles.All(t => !t.activeSelf);
			shown |= tiles.All(t => t.activeSelf);
		}
		return hidden && shown;
	}

	[Fact]
	public void Elevator3x3SolvedByItsMovesAndBackAtItsCheckPoints() { World.Run(Elevator3x3); }
	static void Elevator3x3()
	{
		CheckPoint unsolved1 = null, unsolved2 = null, solved = null;
		CheckIfPuzzleSolved_Elevator_3x3 puzzle = null;
		var player = Load(() => {
			unsolved1 = Scenes.LevelCheckPoint(2);
			unsolved2 = Scenes.LevelCheckPoint(3);
			solved = Scenes.LevelCheckPoint(4);
			puzzle = Scenes.BuildElevator3x3(new Vector3(5, 3, 0), unsolved1, unsolved2, solved);
		});
		ResetTo(unsolved1);
		Assert.Equal("210/120/120", Layout(puzzle));
		Assert.False(puzzle.leverElevator.activeSelf);
		Assert.True(puzzle.leverElevatorFake.activeSelf);
		Assert.False(solved.gameObject.activeSelf);

		// A row moved turns its tiles one slot; a move of the second kind turns a wrapped diagonal.
		puzzle.MoveRowDown_1();
		Assert.Equal("021/120/120", Layout(puzzle));
		puzzle.MoveRowDown_1();
		puzzle.MoveRowDown_1();
		Assert.Equal("210/120/120", Layout(puzzle));
		puzzle.MoveRowRight_1();
		Assert.Equal("010/120/122", Layout(puzzle));
		puzzle.MoveRowRight_2();
		puzzle.MoveRowDown_2();
		Assert.False(World.Logged("SOLVED!"));
		puzzle.MoveRowRight_2();
		Assert.Equal("000/111/222", Layout(puzzle));
		Assert.True(World.Logged("SOLVED!"));
		Assert.True(puzzle.leverElevator.activeSelf);
		Assert.False(puzzle.leverElevatorFake.activeSelf);
		Assert.False(unsolved1.gameObject.activeSelf);
		Assert.False(unsolved2.gameObject.activeSelf);
		Assert.True(solved.gameObject.activeSelf);
		Assert.Equal(solved.GetCheckPointId(), player.GetSpawnPoint());
		Assert.True(Blinks(puzzle.color0, puzzle.color1, puzzle.color2));
		// Solved, it takes no more moves.
		puzzle.MoveRowDown_1();
		Assert.Equal("000/111/222", Layout(puzzle));

		// Back at an unsolved checkpoint it shows its start, still; at the solved one, solved again.
		ResetTo(unsolved2);
		Assert.Equal("210/120/120", Layout(puzzle));
		Assert.False(Blinks(puzzle.color0, puzzle.color1, puzzle.color2));
		Assert.False(puzzle.leverElevator.activeSelf);
		Assert.True(unsolved1.gameObject.activeSelf);
		Assert.False(solved.gameObject.activeSelf);
		ResetTo(solved);
		Assert.Equal("000/111/222", Layout(puzzle));
		Assert.True(puzzle.leverElevator.activeSelf);
		Assert.True(Blinks(puzzle.color0, puzzle.color1, puzzle.color2));
	}

	static string Layout(CheckIfPuzzleSolved_Elevator_Complex p)
	{
		return Layout(new[] { p.color0, p.color1, p.color2 }, 2, 3, v => 1 - Mathf.RoundToInt(v.y), v => Mathf.RoundToInt(v.x));
	}

	/// <summary>Kills the player with a hurt box where it stands, and waits until it is back.</summary>
	static void DieAndRespawn(EntityPlayer player)
	{
		var hurt = new GameObject("Hurt").AddComponent<Trigger_HurtPlayer>();
		hurt.hurtType = HurtType.Explode;
		hurt.transform.position = player.transform.position + new Vector3(0, .5f, 0);
		hurt.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		World.RunUntil(() => player.IsGameOver(), 1);
		UnityEngine.Object.Destroy(hurt.gameObject);
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 5);
	}

	[Fact]
	public void ElevatorComplexSolvedByItsMovesAndBackSolvedAfterADeath() { World.Run(ElevatorComplex); }
	static void ElevatorComplex()
	{
		CheckPoint unsolved1 = null, unsolved2 = null, solved = null;
		CheckIfPuzzleSolved_Elevator_Complex puzzle = null;
		var player = Load(() => {
			unsolved1 = Scenes.LevelCheckPoint(2);
			unsolved2 = Scenes.LevelCheckPoint(3);
			solved = Scenes.LevelCheckPoint(4);
			puzzle = Scenes.BuildElevatorComplex(new Vector3(5, 3, 0), unsolved1, unsolved2, solved);
		});
		ResetTo(unsolved1);
		Assert.Equal("112/002", Layout(puzzle));
		Assert.False(puzzle.electric_Visual_Solved.activeSelf);

		// A column move swaps its two tiles; a row move turns the row across the columns.
		puzzle.MoveRowDown_3();
		Assert.Equal("112/002", Layout(puzzle));
		puzzle.MoveRowDown_1();
		Assert.Equal("012/102", Layout(puzzle));
		puzzle.MoveRowDown_1();
		puzzle.MoveRowRight_2();
		Assert.Equal("112/200", Layout(puzzle));
		puzzle.MoveRowRight_2();
		puzzle.MoveRowRight_2();
		puzzle.MoveRowLeft_1();
		puzzle.MoveRowLeft_1();
		puzzle.MoveRowDown_2();
		Assert.False(World.Logged("SOLVED!"));
		puzzle.MoveRowLeft_1();
		Assert.Equal("012/012", Layout(puzzle));
		Assert.True(puzzle.electric_Visual_Solved.activeSelf);
		Assert.True(puzzle.leverElevator.activeSelf);
		Assert.False(unsolved2.gameObject.activeSelf);
		Assert.Equal(solved.GetCheckPointId(), player.GetSpawnPoint());
		Assert.True(Blinks(puzzle.color0, puzzle.color1, puzzle.color2));

		// Back at an unsolved checkpoint it shows its start; then the player dies and comes back at
		// the solved checkpoint, where the puzzle is solved again.
		ResetTo(unsolved2);
		Assert.Equal("112/002", Layout(puzzle));
		Assert.False(puzzle.electric_Visual_Solved.activeSelf);
		Assert.False(puzzle.leverElevator.activeSelf);
		DieAndRespawn(player);
		Assert.Equal(solved.transform.position.x, player.transform.position.x, 2);
		Assert.Equal("012/012", Layout(puzzle));
		Assert.True(puzzle.electric_Visual_Solved.activeSelf);
		Assert.True(puzzle.leverElevator.activeSelf);
	}

	[Fact]
	public void LavaTempleSinksOnceTheDoorIsDownAndStartsAgainAtItsStages() { World.Run(LavaTemple); }
	static void LavaTemple()
	{
		var checkPoints = new CheckPoint[6];
		CheckIfPuzzleSolved_Lavatemple temple = null;
		var player = Load(() => {
			temple = Scenes.BuildLavaTemple(new Vector3(150, 0, 0), 5);
			for (int i = 0; i < 6; i++) checkPoints[i] = Scenes.LevelCheckPoint(5 + i);
		});
		var shake = GoRegistry.Find(RegisterUniqueTag.GameCamera).GetComponent<SmoothCamera2DXtremeLiteRad>().cameraShake;
		Func<float> depth = () => temple.transform.localPosition.y;
		Func<bool[]> shown = () => checkPoints.Select(c => c.gameObject.activeSelf).ToArray();
		ResetTo(checkPoints[0]);
		EngineHost.Run(1);
		Assert.Equal(0f, depth());
		Assert.Equal(new[] { true, true, true, false, false, false }, shown());
		Assert.False(shake.isShaking);

		// The door pushed down: the platform sinks 25 units in a minute, with the camera shaking
		// and the sinking sound; the solved temple's checkpoints come on.
		temple.bigDoorLava.transform.localPosition = new Vector3(0, -2.1f, 0);
		EngineHost.Frame();
		EngineHost.Frame();
		Assert.Equal(new[] { false, false, false, true, true, true }, shown());
		Assert.True(shake.isShaking);
		Assert.True(Playing(AudioPuzzle.lava_temple_puzzle_mover_sinking));
		EngineHost.Run(1);
		Assert.Equal(-25f / 60, depth(), 1);

		// The player rides it down to the trigger, which hurries the rest: four times as fast.
		player.transform.position = temple.transform.position + new Vector3(2, .05f, 0);
		World.RunUntil(() => World.Logged("GO DOWN FAST"), 6);
		Assert.True(Playing(AudioEnvironment.lava_temple_puzzle_slider_alarm));
		var from = depth();
		EngineHost.Run(1);
		Assert.Equal(-100f / 60, depth() - from, 1);
		World.RunUntil(() => !shake.isShaking, 15);
		Assert.Equal(-25f, depth());
		Assert.True(player.transform.position.y < -24);
		EngineHost.Run(.5f);
		Assert.False(Playing(AudioPuzzle.lava_temple_puzzle_mover_sinking));

		// Stage 1 starts the sinking again from the top, stage 2 from 8.5 down, with the door down;
		// solved, the platform is at the bottom, still; unsolved, at the top with the door up.
		ResetTo(checkPoints[3]);
		EngineHost.Run(1);
		Assert.Equal(-25f / 60, depth(), 1);
		Assert.True(temple.bigDoorLava.transform.localPosition.y < -2);
		Assert.True(shake.isShaking);
		ResetTo(checkPoints[4]);
		EngineHost.Run(1);
		Assert.Equal(-8.5f - 25f / 60, depth(), 1);
		ResetTo(checkPoints[5]);
		EngineHost.Run(1);
		Assert.Equal(-25f, depth());
		Assert.False(shake.isShaking);
		Assert.False(Playing(AudioPuzzle.lava_temple_puzzle_mover_sinking));
		Assert.Equal(new[] { false, false, false, true, true, true }, shown());
		ResetTo(checkPoints[1]);
		EngineHost.Run(1);
		Assert.Equal(0f, depth());
		Assert.Equal(0f, temple.bigDoorLava.transform.localPosition.y);
		Assert.Equal(new[] { true, true, true, false, false, false }, shown());
	}

	[Fact]
	public void EggNestDropsItsEggWhenThePlayerSwingsTheRopeHard() { World.Run(EggNest); }
	static void EggNest()
	{
		CheckPoint unsolved = null, solved = null;
		CheckIfPuzzleSolved_Pipe_A_EggNest nest = null;
		var player = Load(() => {
			unsolved = Scenes.LevelCheckPoint(2);
			solved = Scenes.LevelCheckPoint(3);
			nest = Scenes.BuildEggNest(new Vector3(0, 5.5f, 0), unsolved, solved);
		});
		var egg = nest.realEgg.transform;
		ResetTo(unsolved);
		EngineHost.Run(.5f);
		Assert.True(nest.dummyEgg.activeSelf);
		Assert.Equal(new Vector3(4, 5.5f, 0), egg.position);
		Assert.False(solved.gameObject.activeSelf);

		// Jump on the rope hanging above, then pump it with the arrows in the way it swings.
		Input.Press(KeyCode.Space);
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Ladder_Idle, 2);
		Input.Release(KeyCode.Space);
		World.RunUntil(() => {
			var right = nest.ropeSwing.IsGoingRight;
			Input.Release(right ? KeyCode.LeftArrow : KeyCode.RightArrow);
			Input.Press(right ? KeyCode.RightArrow : KeyCode.LeftArrow);
			return nest.ropeSwing.Energy > .8f;
		}, 10);
		Input.Release(KeyCode.LeftArrow);
		Input.Release(KeyCode.RightArrow);
		var swapAt = Time.time + .5f;
		EngineHost.Frame();
		EngineHost.Frame();
		Assert.Equal(AIStateType_Player.Ladder_Idle, player.GetCurrentStateEnum());
		Assert.Equal(AIStateType_Player.Ladder_Idle, player.GetPreviousState().ID);

		// Half a second on, the physics egg takes the dummy's place and falls to the floor.
		var dummyAt = nest.dummyEgg.transform.position;
		World.RunUntil(() => !nest.dummyEgg.activeSelf, 1);
		Assert.True(Time.time >= swapAt);
		Assert.Equal(dummyAt.x, egg.position.x, 2);
		Assert.False(nest.realEgg.isKinematic);
		World.RunUntil(() => egg.position.y < .3f, 3);
		EngineHost.Run(.5f);
		Assert.Equal(.25f, egg.position.y, 2);

		// Off the rope, and at the solved checkpoint the egg lies fallen; at the unsolved one it is
		// back in the nest.
		EngineHost.Hold(KeyCode.Space, .2f);
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 3);
		egg.position = new Vector3(8, 0, 0);
		ResetTo(solved);
		EngineHost.Run(.5f);
		Assert.False(nest.dummyEgg.activeSelf);
		Assert.Equal(new Vector3(2, .25f, 0), egg.position);
		Assert.Equal(RigidbodyInterpolation2D.Interpolate, nest.realEgg.interpolation);
		Assert.True(solved.gameObject.activeSelf);
		Assert.False(unsolved.gameObject.activeSelf);
		ResetTo(unsolved);
		EngineHost.Run(.5f);
		Assert.True(nest.dummyEgg.activeSelf);
		Assert.Equal(new Vector3(4, 5.5f, 0), egg.position);
		Assert.True(unsolved.gameObject.activeSelf);
	}

	static AudioSpawn Sound(Enum sound)
	{
		return UnityEngine.Object.FindObjectsOfType<AudioSpawn>().Single(s => s.name.EndsWith("_" + sound) && s.IsActive);
	}

	[Fact]
	public void PowerCoreHumsAndPulsesWhileOpenAndTurnsOff() { World.Run(PowerCore); }
	static void PowerCore()
	{
		CheckPoint open = null, closed = null;
		PowerCore core = null;
		Load(() => {
			open = Scenes.LevelCheckPoint(2);
			closed = Scenes.LevelCheckPoint(4);
			core = Scenes.BuildPowerCore(new Vector3(5, 2, 0), closed);
		});
		var hum = Sound(AudioEnvironment.PowerCore_Loop_01);
		Assert.Equal(18f, hum.audioSource.maxDistance);

		// Open: rays and core open, humming; a pulse each time the glow swells past 1.5.
		ResetTo(open);
		Assert.True(core.rayAnim.IsPlaying("Ray_Pong"));
		Assert.True(core.powerCoreAnim.IsPlaying("Open"));
		Assert.True(Playing(AudioEnvironment.PowerCore_Loop_01));
		int pulses = 0;
		float last = 0;
		for (int i = 0; i < 150; i++) {
			EngineHost.Frame();
			var pulse = UnityEngine.Object.FindObjectsOfType<AudioSpawn>().SingleOrDefault(s => s.name.EndsWith("_" + AudioEnvironment.PowerCore_Pulse_01));
			if (pulse == null) continue;
			if (pulses == 0 || pulse.audioSource.time < last) pulses++;
			last = pulse.audioSource.time;
			Assert.Equal(40f, pulse.audioSource.maxDistance);
		}
		Assert.Equal(3, pulses);

		// Closed at its checkpoint: no rays, no hum, no pulse.
		ResetTo(closed);
		Assert.False(core.rayAnim.isPlaying);
		Assert.True(core.powerCoreAnim.IsPlaying("Closed"));
		Assert.False(Playing(AudioEnvironment.PowerCore_Loop_01));
		Assert.False(Playing(AudioEnvironment.PowerCore_Pulse_01));
		EngineHost.Run(1.5f);
		Assert.False(Playing(AudioEnvironment.PowerCore_Pulse_01));

		// Open again, then turned off: the rays stop, the core closes, the hum winds down.
		ResetTo(open);
		Assert.True(Playing(AudioEnvironment.PowerCore_Loop_01));
		core.TurnOff();
		Assert.True(core.rayAnim.IsPlaying("Ray_Stop"));
		Assert.True(core.powerCoreAnim.IsPlaying("Close"));
		Assert.True(Playing(AudioEnvironment.PowerCore_Loop_Off));
		Assert.False(Playing(AudioEnvironment.PowerCore_Loop_01));
		EngineHost.Run(1.5f);
		Assert.False(Playing(AudioEnvironment.PowerCore_Pulse_01));
	}

	[Fact]
	public void LaserDefenceRaisesAPlateForEachDetectorAndResets() { World.Run(LaserDefence); }
	static void LaserDefence()
	{
		LaserDefence defence = null;
		var player = Load(() => defence = Scenes.BuildLaserDefence(new Vector3(2, 0, 0)));
		var plates = new[] { defence.visibilityTimed_A_, defence.visibilityTimed_B_, defence.visibilityTimed_C_ }.Select(p => p.plates[0]).ToArray();
		var lamp = defence.animSensor_Left.lamp;
		Func<string> shown = () => string.Concat(plates.Select(p => p.activeSelf ? "1" : "0"));
		Assert.Equal("000", shown());
		// The left laser reaches down from the sensor to the floor.
		Assert.Equal(new Vector3(5, 0, 0), defence.sensor_Left.line.positions[1]);
		Assert.Equal(Color.green, lamp.color);

		// Walking right: the left beam shows plate A across the way, and the sensor's lamp flashes.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => shown() != "000", 3);
		Assert.Equal("100", shown());
		Assert.True(player.transform.position.x < 5.5f);
		Assert.True(lamp.color.r > .9f);
		EngineHost.Run(1.5f);
		Assert.Equal(Color.green, lamp.color);
		Assert.True(player.transform.position.x < 6);
		// Three seconds on it is gone, and the centre laser's trigger shows plate B, then the right
		// beam plate C.
		World.RunUntil(() => shown() == "010", 4);
		Assert.InRange(player.transform.position.x, 7.5f, 9);
		World.RunUntil(() => shown() == "001", 6);
		Assert.InRange(player.transform.position.x, 10.5f, 12);
		Input.Release(KeyCode.RightArrow);

		// The sensors set swinging; a reset hides the plates and puts sensors and lasers back.
		defence.sensorSwing_Left.SwingLeft();
		defence.sensorSwing_Right.SwingRight();
		EngineHost.Run(.3f);
		Assert.NotEqual(5f, defence.sensor_Left.line.positions[1].x, 1);
		ResetTo(Scenes.LevelCheckPoint(1));
		Assert.Equal("000", shown());
		Assert.Equal(0f, defence.sensorSwing_Left.Energy);
		Assert.Equal(0f, defence.sensorSwing_Right.transform.eulerAngles.z, 2);
		EngineHost.Frame();
		Assert.Equal(new Vector3(5, 0, 0), defence.sensor_Left.line.positions[1]);
		Assert.Equal(Color.green, defence.animsensor_Right.lamp.color);
	}

	[Fact]
	public void PropsMoveByThemselvesAndStartOverAtAReset() { World.Run(Props); }
	static void Props()
	{
		AnimReset_Move mover = null;
		AnimReset_Scale bar = null;
		AnimReset_Rotate wheel = null;
		RopeBuilder2D rope = null;
		MeshAnimator book = null, meshBook = null;
		FluctuateLight flicker = null;
		BounceBackAndForth drifter = null;
		var player = Load(() => {
			mover = Scenes.BuildMovingHurtBlock(new Vector3(20, 4, 0));
			bar = Scenes.BuildStretchingBar(new Vector3(25, 3, 0));
			wheel = Scenes.BuildWheel(new Vector3(30, 4, 0));
			rope = Scenes.BuildRope(new Vector3(35, 3, 0));
			book = Scenes.BuildFlipBook(new Vector3(40, 2, 0), false);
			meshBook = Scenes.BuildFlipBook(new Vector3(41, 2, 0), true);
			flicker = Scenes.BuildFlickeringLight(new Vector3(42, 3, 0));
			drifter = Scenes.BuildDrifter(new Vector3(45, 2, 0));
		});
		var hurt = mover.GetComponentInChildren<Trigger_HurtPlayer>();
		var carried = wheel.makeChilds[0].transform;
		var orbiter = UnityEngine.Object.FindObjectOfType<RotatePointAround>().transform;
		var chains = Enumerable.Range(0, 3).Select(rope.GetChain).ToArray();
		var line = rope.GetComponent<LineRenderer>();
		var frames = "";
		var meshes = "";
		book.Play();
		meshBook.Play();
		float lowX = 45, highX = 45, lowLight = 1, highLight = 1, way = 0;
		bool rose = false, fell = false, turned = false;
		for (int i = 0; i < 200; i++) {
			float x = drifter.transform.position.x, y = mover.transform.position.y, width = bar.transform.localScale.x;
			EngineHost.Frame();
			// The flip-books show one frame at a time.
			var shown = string.Concat(book.renderers.Select((r, k) => r.enabled ? k.ToString() : ""));
			Assert.Equal(1, shown.Length);
			if (!frames.EndsWith(shown)) frames += shown;
			var mesh = meshBook.myMeshFilter.mesh.name.Substring(6);
			if (!meshes.EndsWith(mesh)) meshes += mesh;
			// The block hurts on its way down only, between 4 and 6.
			Assert.InRange(mover.transform.position.y, 4, 6);
			if (mover.transform.position.y > y) { rose = true; Assert.True(hurt.disable); }
			if (mover.transform.position.y < y) { fell = true; Assert.False(hurt.disable); }
			// The bar grows to twice its width, and starts again from it.
			Assert.True(bar.transform.localScale.x > width || bar.transform.localScale.x < 1.1f);
			// The wheel carries its body round (a physics step behind), and the orbiter keeps its
			// place above it.
			var turn = wheel.transform.rotation;
			Assert.True(Vector3.Distance(wheel.transform.position + turn * new Vector3(2, 0, 0), carried.position) < .1f);
			Assert.True(Vector3.Distance(wheel.transform.position + turn * new Vector3(0, 1, 0), orbiter.position) < .001f);
			// The drifter goes a unit a second, turning back within 2.5 units of its start.
			Assert.Equal(1f / 60, Mathf.Abs(drifter.transform.position.x - x), 3);
			turned |= way != 0 && way != Mathf.Sign(drifter.transform.position.x - x);
			way = Mathf.Sign(drifter.transform.position.x - x);
			lowX = Mathf.Min(lowX, drifter.transform.position.x);
			highX = Mathf.Max(highX, drifter.transform.position.x);
			lowLight = Mathf.Min(lowLight, flicker.animateLight.intensity);
			highLight = Mathf.Max(highLight, flicker.animateLight.intensity);
			// The rope's line runs through its chains as they fall.
			for (int k = 0; k < 3; k++) Assert.Equal(chains[k].position, line.positions[k]);
		}
		Assert.Equal("012301230", frames);
		Assert.False(book.renderers[1].enabled);
		Assert.Equal("012", meshes);
		Assert.True(rose && fell);
		Assert.True(wheel.transform.eulerAngles.z > 0);
		// An orbiter that wakes beside the turned wheel keeps its place there as the wheel turns on.
		var late = new GameObject("LateOrbiter");
		late.SetActive(false);
		late.AddComponent<RotatePointAround>().rotateAroundMe = wheel.transform;
		late.transform.position = wheel.transform.position + new Vector3(0, 1, 0);
		var from = wheel.transform.rotation;
		late.SetActive(true);
		EngineHost.Frame();
		Assert.True(Vector3.Distance(wheel.transform.position + wheel.transform.rotation * Quaternion.Inverse(from) * new Vector3(0, 1, 0), late.transform.position) < .001f);
		Assert.True(turned);
		Assert.InRange(lowX, 42.5f - .02f, 47.5f);
		Assert.InRange(highX, 42.5f, 47.5f + .02f);
		Assert.InRange(lowLight, .8f, 1.2f);
		Assert.InRange(highLight, .8f, 1.2f);
		Assert.True(highLight - lowLight > .01f);
		Assert.True(chains[0].position.y < 2.5f);

		// A checkpoint reset on the block's way down puts it back at the bottom, going up.
		World.RunUntil(() => !hurt.disable, 2);
		ResetTo(Scenes.LevelCheckPoint(1));
		Assert.Equal(4f, mover.transform.position.y);
		Assert.Equal(1f, bar.transform.localScale.x);
		Assert.Equal(0f, wheel.transform.eulerAngles.z);
		EngineHost.Frame();
		Assert.InRange(mover.transform.position.y, 4, 4.1f);
		EngineHost.Frame();
		Assert.True(hurt.disable);

		// A death resets the rope's chains to where they hung, still, by the time the player is back.
		Vector3[] hung = null;
		var still = false;
		player.OnTeleport += (sender, e) => {
			hung = chains.Select(c => c.position).ToArray();
			still = chains.All(c => c.GetComponent<Rigidbody2D>().velocity == Vector2.zero);
		};
		DieAndRespawn(player);
		Assert.Equal(new[] { new Vector3(35, 3, 0), new Vector3(35, 2.5f, 0), new Vector3(35, 2, 0) }, hung);
		Assert.True(still);
	}

	[Fact]
	public void FollowersAndTurretTrackTheWalkingPlayer() { World.Run(Followers); }
	static void Followers()
	{
		ColliderFlag flag = null;
		RotateTowardPlayer turret = null;
		var player = Load(() => {
			var robot = UnityEngine.Object.FindObjectOfType<EntityPlayer>();
			Func<BoneNameEnum, Transform> bone = b => robot.GetComponentsInChildren<Transform>().First(t => t.name == BoneName.GetFromEnum(b).GetName());
			flag = Scenes.BuildFollowers(new Vector3(4, 1, 0), robot.chest, bone(BoneNameEnum.L_SHOULDER), bone(BoneNameEnum.L_ELBOW));
			turret = Scenes.BuildTurret(new Vector3(6, 6, 0), robot.transform);
		});
		var marker = GameObject.Find("Marker").transform;
		var sound = UnityEngine.Object.FindObjectOfType<TrackTarget_AudioSource>();
		var lamp = GameObject.Find("Lamp").transform;
		Assert.Equal(player.transform.position, marker.position);
		Assert.Equal(new Vector3(0, 2000, 0), sound.transform.position);
		Assert.Equal(Vector3.zero, turret.transform.eulerAngles);

		// Walking right past the flag, with the sound source told to follow and the turret tracking.
		sound.DoTracking(true);
		turret.StartTracking();
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 8.5f, 4);
		Input.Release(KeyCode.RightArrow);
		EngineHost.Run(3);
		Assert.Equal(player.transform.position, marker.position);
		Assert.Equal(player.transform.position, sound.transform.position);
		Assert.Equal(new Vector3(player.chest.position.x, 1, 0), lamp.position);
		var piece = UnityEngine.Object.FindObjectOfType<TrackAnimatedBone>();
		Assert.Equal(piece.boneA.position, piece.transform.position);
		var arm = piece.boneB.position - piece.boneA.position;
		Assert.Equal(Mathf.Atan2(arm.y, arm.x) * Mathf.Rad2Deg + 360, piece.transform.eulerAngles.z, 1);
		Assert.Equal(2, flag.numberOfTimeEntered);
		// The turret's ray lands under the player.
		var hit = Physics2D.Raycast(turret.transform.position, -turret.transform.up, 100, Globals.layerInt_Static);
		Assert.Equal(player.transform.position.x, hit.point.x, 1);

		// Untracked, the turret swings back, and the sound source is put away.
		turret.StopTracking();
		sound.DoTracking(false);
		EngineHost.Run(3);
		Assert.InRange(turret.transform.eulerAngles.z, 0, .5f);
		Assert.Equal(new Vector3(0, 2000, 0), sound.transform.position);

		// The player dies and is back at the first checkpoint: the flag is down again, the marker
		// there with it.
		DieAndRespawn(player);
		Assert.Equal(0, flag.numberOfTimeEntered);
		Assert.Equal(player.transform.position, marker.position);
		Assert.Equal(0f, marker.position.x, 2);
	}

	[Fact]
	public void PitcherClosesOnALightBugAndOnAPlayerCrossingIt() { World.Run(Pitcher); }
	static void Pitcher()
	{
		PitcherLight_Puzzle pitcher = null;
		var player = Load(() => pitcher = Scenes.BuildPitcher(new Vector3(8, 0, 0)));
		ResetTo(Scenes.LevelCheckPoint(1));
		Assert.True(pitcher.animPitcher.IsPlaying("Idle"));

		// Walking in over its left detector (from its outside: no bite) to its centre stirs up a
		// bug that its magnet takes: it bites and chews, with the cage sound; the player, in reach,
		// is hurt and pulled onto the centre.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => World.Logged("Puzzle Solved!"), 4);
		Input.Release(KeyCode.RightArrow);
		Assert.True(Playing(AudioPuzzle.PitcherPlant_BugCage));
		Assert.True(pitcher.animPitcher.IsPlaying("Attack"));
		Assert.False(pitcher.pitcherMagnet.gameObject.activeSelf);
		Assert.True(pitcher.despawner.gameObject.activeSelf);
		Assert.NotEqual(AIStateType_Player.Hurt, player.GetCurrentStateEnum());
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Hurt, .6f);
		EngineHost.Run(.2f);
		Assert.True(Vector3.Distance(pitcher.centerAttack.position, player.motionWheel.position) < .001f);
		EngineHost.Run(1);
		Assert.True(pitcher.animPitcher.IsPlaying("Chew"));
		// The bugs in its mouth are taken back.
		Assert.Equal(0, pitcher.lightBugPool.CalculateActiveTotal());
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 3);

		// Reset: open, waiting, its magnet on. Walking on out over its right detector, it bites.
		ResetTo(Scenes.LevelCheckPoint(1));
		Assert.True(pitcher.animPitcher.IsPlaying("Idle"));
		Assert.True(pitcher.pitcherMagnet.gameObject.activeSelf);
		Assert.False(pitcher.despawner.gameObject.activeSelf);
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Hurt, 2);
		Input.Release(KeyCode.RightArrow);
		Assert.InRange(player.transform.position.x, 8.5f, 9);
		Assert.True(pitcher.animPitcher.IsPlaying("Attack"));
		Assert.Equal(0, pitcher.lightBugPool.CalculateActiveTotal());
	}

	[Fact]
	public void EyeWallOpensWhileMoreThanFourBugsAreAtTheEye() { World.Run(EyeWall); }
	static void EyeWall()
	{
		RockBeetlePuzzle puzzle = null;
		Magnet_Master lamp = null;
		var player = Load(() => {
			puzzle = Scenes.BuildEyeWall(new Vector3(4, 0, 0));
			lamp = Scenes.BuildPlayerLamp();
		});
		var beam = puzzle.lineRenderer.lineRenderer;
		ResetTo(Scenes.LevelCheckPoint(1));
		EngineHost.Run(.1f);
		Assert.Equal(5, puzzle.lightPlantMagnet.slaves);
		Assert.True(puzzle.animSquid.IsPlaying("Patrol"));
		Assert.Equal(.3f, puzzle.animSquid["Patrol"].speed);
		Assert.True(puzzle.animEyeWall.IsPlaying("Closed"));
		Assert.False(beam.enabled);
		Assert.True(Playing(AudioPuzzle.RockBeetle_Tentacle));

		// The player's lamp takes the plant's bugs along to the squid's eye, which takes them all.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => lamp.slaves >= 5, 3);
		World.RunUntil(() => player.transform.position.x > 11.5f, 3);
		Input.Release(KeyCode.RightArrow);
		World.RunUntil(() => puzzle.eyeMagnet.slaves >= 5, 3);
		EngineHost.Frame();
		Assert.True(puzzle.animSquid.IsPlaying("EyeLook"));
		Assert.True(puzzle.animEyeWall.IsPlaying("Open"));
		Assert.True(beam.enabled);
		Assert.Equal(puzzle.centerEyeWall.position, beam.positions[1]);
		Assert.True(Playing(AudioPuzzle.RockBeetle_Eye));
		Assert.False(Playing(AudioPuzzle.RockBeetle_Tentacle));
		World.RunUntil(() => Playing(AudioPuzzle.RockBeetle_EyeWall), 3);

		// Meanwhile new bugs come out at the plant, one every 2 s.
		var near = puzzle.lightBugPool.GetSpawnedObjects().Count(b => Vector3.Distance(b.transform.position, puzzle.lightPlantMagnet.transform.position) < 2.5f);
		Assert.InRange(near, 1, 3);

		// The eye lets each go after 6 s; with fewer than four the wall closes, the squid looks about
		// again.
		World.RunUntil(() => puzzle.eyeMagnet.slaves < 4, 6);
		EngineHost.Frame();
		Assert.True(puzzle.animEyeWall.IsPlaying("Close"));
		Assert.True(puzzle.animSquid.IsPlaying("Patrol"));
		Assert.False(beam.enabled);
		Assert.True(Playing(AudioPuzzle.RockBeetle_Tentacle));

		// A reset takes every bug back and starts the plant again with five.
		ResetTo(Scenes.LevelCheckPoint(1));
		EngineHost.Run(.1f);
		Assert.Equal(5, puzzle.lightBugPool.CalculateActiveTotal());
		Assert.Equal(5, puzzle.lightPlantMagnet.slaves);
		Assert.Equal(0, lamp.slaves);
		Assert.True(puzzle.animEyeWall.IsPlaying("Closed"));
	}
}
