using System;
using Cutscene;
using Synobex;
using UnityEngine;

/// <summary>
/// The puzzles and moving props that a level's scene holds, each built with the fields its
/// inspector would set. They go into a level built by BuildLevel and take the level's checkpoints
/// (LevelCheckPoint) for those they switch.
/// </summary>
public static partial class Scenes
{
	/// <summary>The level's checkpoint of that number (the first stands at the level's origin).</summary>
	public static CheckPoint LevelCheckPoint(int number)
	{
		return GameObject.Find("CheckPoint_" + number).GetComponent<CheckPoint>();
	}

	/// <summary>
	/// The 3x3 elevator puzzle: nine colour tiles a unit apart, colour 0 in the top row, 1 in the
	/// middle one and 2 in the bottom one (where they stand at Awake are the slots); the real and
	/// the fake lever; the checkpoints it switches, solved at the last.
	/// </summary>
	public static CheckIfPuzzleSolved_Elevator_3x3 BuildElevator3x3(Vector3 at, CheckPoint unsolved1, CheckPoint unsolved2, CheckPoint solved)
	{
		var puzzle = new GameObject("Elevator_3x3").AddComponent<CheckIfPuzzleSolved_Elevator_3x3>();
		puzzle.transform.position = at;
		puzzle.leverElevator = Child(puzzle.gameObject, "LeverElevator");
		puzzle.leverElevatorFake = Child(puzzle.gameObject, "LeverElevatorFake");
		puzzle.checkpoint_Unsolved01 = unsolved1.gameObject;
		puzzle.checkpoint_Unsolved02 = unsolved2.gameObject;
		puzzle.checkpoint_Solved01 = solved.gameObject;
		puzzle.checkPointsSolved = new[] { solved };
		puzzle.color0 = Tiles(puzzle.gameObject, "Color0", 3, i => new Vector3(i, 2, 0));
		puzzle.color1 = Tiles(puzzle.gameObject, "Color1", 3, i => new Vector3(i, 1, 0));
		puzzle.color2 = Tiles(puzzle.gameObject, "Color2", 3, i => new Vector3(i, 0, 0));
		return puzzle;
	}

	/// <summary>
	/// The complex elevator puzzle: three columns of two tiles a unit apart, colour 0 in the first
	/// column, 1 in the second, 2 in the third (the slots); the levers, the solved electric visual
	/// and the checkpoints it switches, solved at the last.
	/// </summary>
	public static CheckIfPuzzleSolved_Elevator_Complex BuildElevatorComplex(Vector3 at, CheckPoint unsolved1, CheckPoint unsolved2, CheckPoint solved)
	{
		var puzzle = new GameObject("Elevator_Complex").AddComponent<CheckIfPuzzleSolved_Elevator_Complex>();
		puzzle.transform.position = at;
		puzzle.leverElevator = Child(puzzle.gameObject, "LeverElevator");
		puzzle.leverElevatorFake = Child(puzzle.gameObject, "LeverElevatorFake");
		puzzle.electric_Visual_Solved = Child(puzzle.gameObject, "Electric_Visual_Solved");
		puzzle.checkpoint_Unsolved01 = unsolved1.gameObject;
		puzzle.checkpoint_Unsolved02 = unsolved2.gameObject;
		puzzle.checkpoint_Solved01 = solved.gameObject;
		puzzle.checkPointsSolved = new[] { solved };
		puzzle.color0 = Tiles(puzzle.gameObject, "Color0", 2, i => new Vector3(0, 1 - i, 0));
		puzzle.color1 = Tiles(puzzle.gameObject, "Color1", 2, i => new Vector3(1, 1 - i, 0));
		puzzle.color2 = Tiles(puzzle.gameObject, "Color2", 2, i => new Vector3(2, 1 - i, 0));
		return puzzle;
	}

	static GameObject[] Tiles(GameObject parent, string name, int count, Func<int, Vector3> place)
	{
		var tiles = new GameObject[count];
		for (int i = 0; i < count; i++) {
			tiles[i] = Child(parent, name + "_" + i);
			tiles[i].transform.localPosition = place(i);
			tiles[i].AddComponent<MeshRenderer>();
		}
		return tiles;
	}

	/// <summary>
	/// The lava temple: a platform 4 wide whose top is at the point, that sinks 25 units once the
	/// big door beside it is pushed down; the slider door; a trigger 2 units down the shaft that
	/// hurries the sinking. It switches six checkpoints from the first one given on: three of the
	/// unsolved temple, three of the solved one. The fourth restarts the sinking from the top
	/// (stage 1), the fifth from 8.5 down (stage 2), the sixth has it at the bottom (solved).
	/// </summary>
	public static CheckIfPuzzleSolved_Lavatemple BuildLavaTemple(Vector3 at, int firstCheckPoint)
	{
		var root = new GameObject("LavaTemple");
		root.transform.position = at;
		var puzzle = Child(root, "SinkingPlatform").AddComponent<CheckIfPuzzleSolved_Lavatemple>();
		var platform = puzzle.gameObject.AddComponent<BoxCollider2D>();
		platform.size = new Vector2(4, 1);
		platform.offset = new Vector2(2, -.5f);
		puzzle.gameObject.layer = Globals.layer_Static;

		puzzle.bigDoorLava = Child(Child(root, "BigDoorFrame"), "BigDoorLava");
		puzzle.bigDoorLava.transform.parent.localPosition = new Vector3(-1, 3, 0);
		puzzle.sliderDoor = Child(Child(root, "SliderFrame"), "SliderDoor");
		puzzle.sliderDoor.transform.parent.localPosition = new Vector3(5, 3, 0);

		puzzle.detector = Child(root, "Detector").AddComponent<Trigger>();
		puzzle.detector.triggerType = TriggerType.OnEveryEnter;
		puzzle.detector.transform.localPosition = new Vector3(2, -2, 0);
		Box(puzzle.detector.gameObject, new Vector2(4, 1), true);

		var checkPoints = new CheckPoint[6];
		for (int i = 0; i < 6; i++) {
			checkPoints[i] = LevelCheckPoint(firstCheckPoint + i);
		}
		puzzle.checkpoint_Unsolved00 = checkPoints[0].gameObject;
		puzzle.checkpoint_Unsolved01 = checkPoints[1].gameObject;
		puzzle.checkpoint_Unsolved02 = checkPoints[2].gameObject;
		puzzle.checkpoint_Solved01 = checkPoints[3].gameObject;
		puzzle.checkpoint_Solved02 = checkPoints[4].gameObject;
		puzzle.checkpoint_Solved03 = checkPoints[5].gameObject;
		puzzle.checkPointsStage1 = new[] { checkPoints[3] };
		puzzle.checkPointsStage2 = new[] { checkPoints[4] };
		puzzle.checkPointsSolved = new[] { checkPoints[5] };
		return puzzle;
	}

	/// <summary>
	/// The egg nest under a pipe: a rope ladder hanging from the point, 4 units long, that swings;
	/// the nest 2 units right of it with the dummy egg; the physics egg kept on a shelf 4 units
	/// right (its unsolved place); its solved place on the floor under the nest; the checkpoints it
	/// switches, solved at the second.
	/// </summary>
	public static CheckIfPuzzleSolved_Pipe_A_EggNest BuildEggNest(Vector3 at, CheckPoint unsolved, CheckPoint solved)
	{
		var puzzle = new GameObject("Pipe_A_EggNest").AddComponent<CheckIfPuzzleSolved_Pipe_A_EggNest>();
		puzzle.transform.position = at;
		puzzle.checkpoint_Unsolved01 = unsolved.gameObject;
		puzzle.checkpoint_Solved = solved.gameObject;
		puzzle.checkPointsSolved = new[] { solved };

		var rope = Child(puzzle.gameObject, "RopeLadder");
		rope.AddComponent<BoxCollider2D>().isTrigger = true;
		Child(rope, "Top").transform.localPosition = Vector3.zero;
		Child(rope, "Bottom").transform.localPosition = new Vector3(0, -4, 0);
		Child(rope, "Width").transform.localPosition = new Vector3(.4f, -.5f, 0);
		puzzle.ropeSwing = rope.AddComponent<RopeSwing>();
		puzzle.ladder = rope.AddComponent<Trigger_Ladder>();

		puzzle.dummyEgg = Child(puzzle.gameObject, "DummyEgg");
		puzzle.dummyEgg.transform.localPosition = new Vector3(2, 0, 0);
		puzzle.dummyEgg.AddComponent<MeshRenderer>();

		puzzle.eggPosition_Unsolved01 = Child(puzzle.gameObject, "EggPosition_Unsolved01").transform;
		puzzle.eggPosition_Unsolved01.localPosition = new Vector3(4, 0, 0);
		var shelf = Block(new Vector2(at.x + 3.5f, at.y - .5f), new Vector2(at.x + 4.5f, at.y - .25f));
		shelf.transform.SetParent(puzzle.transform, true);
		puzzle.eggPosition_Solved = Child(puzzle.gameObject, "EggPosition_Solved").transform;
		puzzle.eggPosition_Solved.position = new Vector3(at.x + 2, .25f, 0);

		var egg = Child(puzzle.gameObject, "RealEgg");
		egg.layer = Globals.layer_Dynamic;
		egg.transform.localPosition = new Vector3(4, 0, 0);
		egg.AddComponent<BoxCollider2D>().size = new Vector2(.4f, .5f);
		puzzle.realEgg = egg.AddComponent<Rigidbody2D>();
		return puzzle;
	}

	/// <summary>
	/// A power core: its ray and core animations with their clips, and the core's glow, which its
	/// own tween swells from 1 to twice its size and back every second (the clip's pulse). Open at
	/// the checkpoints before the one given, closed from it on.
	/// </summary>
	public static PowerCore BuildPowerCore(Vector3 at, CheckPoint closed)
	{
		var core = new GameObject("PowerCore").AddComponent<PowerCore>();
		core.transform.position = at;
		core.checkPointsSolved = new[] { closed };
		core.rayAnim = Clips(Child(core.gameObject, "Ray"), "Ray_Pong", "Ray_Stop");
		core.rayAnim["Ray_Pong"].clip.wrapMode = WrapMode.Loop;
		core.powerCoreAnim = Clips(Child(core.gameObject, "Core"), "Open", "Closed", "Close");
		var glow = Child(core.powerCoreAnim.gameObject, "Glow").AddComponent<AnimReset_Scale>();
		glow.scale = new Vector3(2, 2, 1);
		glow.speed = .5f;
		glow.movementType = MovementType.Bounce;
		glow.autoStartOnReset = true;
		core.checkScaling = glow.transform;
		return core;
	}

	/// <summary>
	/// The laser defence, from the point to 12 units on: a sensor swinging on each side (5 up, at 3
	/// and 9) whose laser beam reaches the floor and is its detector, with the sensor's lamp; the
	/// centre laser's trigger at 6; the three plates that the left detector, the centre and the
	/// right detector show for 3 s, walls across the way at 4, 7 and 10.
	/// </summary>
	public static LaserDefence BuildLaserDefence(Vector3 at)
	{
		var defence = new GameObject("LaserDefence").AddComponent<LaserDefence>();
		defence.transform.position = at;
		defence.visibilityTimed_A_ = PlateListener(defence.gameObject, "A", at + new Vector3(4, 0, 0));
		defence.visibilityTimed_B_ = PlateListener(defence.gameObject, "B", at + new Vector3(7, 0, 0));
		defence.visibilityTimed_C_ = PlateListener(defence.gameObject, "C", at + new Vector3(10, 0, 0));

		defence.sensorSwing_Left = SwingingSensor(defence.gameObject, "Left", at + new Vector3(3, 5, 0),
			out defence.sensor_Left, out defence.detector_Left, out defence.animSensor_Left);
		defence.sensorSwing_Right = SwingingSensor(defence.gameObject, "Right", at + new Vector3(9, 5, 0),
			out defence.sensor_Right, out defence.detector_Right, out defence.animsensor_Right);

		defence.triggerCenterLaser = Child(defence.gameObject, "CenterLaser").AddComponent<Trigger>();
		defence.triggerCenterLaser.triggerType = TriggerType.OnEveryEnter;
		defence.triggerCenterLaser.onlyUsePlayerYellowTrigger = true;
		defence.triggerCenterLaser.transform.position = at + new Vector3(6, 1, 0);
		Box(defence.triggerCenterLaser.gameObject, new Vector2(.2f, 2), true);
		return defence;
	}

	static Plate_Listener_VisibilityTimed PlateListener(GameObject parent, string name, Vector3 at)
	{
		var listener = Child(parent, "Plates_" + name).AddComponent<Plate_Listener_VisibilityTimed>();
		var plate = Block(new Vector2(at.x, at.y), new Vector2(at.x + .3f, at.y + 3));
		plate.name = "Plate_" + name;
		plate.transform.SetParent(listener.transform, true);
		listener.plates = new[] { plate };
		return listener;
	}

	/// <summary>A sensor hanging from a swing at the point, its laser a unit below pointing down,
	/// the beam echoing the player's crossing, and its lamp.</summary>
	static RopeSwing SwingingSensor(GameObject parent, string side, Vector3 at, out Laser laser, out TriggerEcho detector, out Anim_LaserSensor lamp)
	{
		var swing = Child(parent, "SensorSwing_" + side).AddComponent<RopeSwing>();
		swing.transform.position = at;
		var sensor = Child(swing.gameObject, "Sensor_" + side);
		sensor.transform.localPosition = new Vector3(0, -1, 0);
		laser = sensor.AddComponent<Laser>();
		laser.line = sensor.AddComponent<LineRenderer>();
		laser.beam = sensor.AddComponent<BoxCollider2D>();
		laser.beam.isTrigger = true;
		laser.beam.size = new Vector2(.1f, 1);
		detector = sensor.AddComponent<TriggerEcho>();
		lamp = Child(sensor, "Lamp").AddComponent<Anim_LaserSensor>();
		lamp.detector = detector;
		lamp.lamp = lamp.gameObject.AddComponent<MeshRenderer>().material;
		return swing;
	}

	/// <summary>
	/// A block that moves 2 units up from the point and back, a second each way, started at each
	/// reset; its hurt box hurts only on the way down.
	/// </summary>
	public static AnimReset_Move BuildMovingHurtBlock(Vector3 at)
	{
		var mover = new GameObject("MovingHurtBlock").AddComponent<AnimReset_Move>();
		mover.transform.position = at;
		mover.motion = new Vector3(0, 2, 0);
		mover.movementType = MovementType.Bounce;
		mover.autoStartOnReset = true;
		var hurt = Child(mover.gameObject, "Hurt").AddComponent<Trigger_HurtPlayer>();
		hurt.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		mover.gameObject.AddComponent<DeactivateOnMoveUp>().hurtPlayer = hurt;
		return mover;
	}

	/// <summary>A bar at the point that stretches to twice its width in a second, over and over from
	/// its width, started at each reset.</summary>
	public static AnimReset_Scale BuildStretchingBar(Vector3 at)
	{
		var bar = new GameObject("StretchingBar").AddComponent<AnimReset_Scale>();
		bar.transform.position = at;
		bar.scale = new Vector3(2, 1, 1);
		bar.movementType = MovementType.BounceLoop;
		bar.autoStartOnReset = true;
		return bar;
	}

	/// <summary>
	/// A wheel at the point turning 90° a second through its body, carrying a body 2 units right of
	/// it along, with a light that circles it from a unit above.
	/// </summary>
	public static AnimReset_Rotate BuildWheel(Vector3 at)
	{
		var wheel = new GameObject("Wheel").AddComponent<AnimReset_Rotate>();
		wheel.transform.position = at;
		wheel.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		wheel.speed = 90;
		wheel.autoStartOnReset = true;
		var carried = new GameObject("Carried").AddComponent<Rigidbody2D>();
		carried.isKinematic = true;
		carried.transform.position = at + new Vector3(2, 0, 0);
		wheel.makeChilds = new[] { carried };
		var orbiter = new GameObject("Orbiter").AddComponent<RotatePointAround>();
		orbiter.transform.position = at + new Vector3(0, 1, 0);
		orbiter.rotateAroundMe = wheel.transform;
		return wheel;
	}

	/// <summary>A rope of three chains hanging from the point, half a unit apart, drawn by a line
	/// through them.</summary>
	public static RopeBuilder2D BuildRope(Vector3 at)
	{
		var rope = new GameObject("Rope").AddComponent<RopeBuilder2D>();
		rope.transform.position = at;
		rope.useLineRenderer = true;
		rope.gameObject.AddComponent<LineRenderer>();
		for (int i = 0; i < 3; i++) {
			var chain = Child(rope.gameObject, "chain_" + i);
			chain.transform.localPosition = new Vector3(0, -.5f * i, 0);
			chain.layer = Globals.layer_Dynamic;
			chain.AddComponent<Rigidbody2D>();
			chain.AddComponent<BoxCollider2D>().size = new Vector2(.1f, .4f);
		}
		return rope;
	}

	/// <summary>
	/// A flip-book at the point that plays at 12 frames a second when told: four renderers shown one
	/// at a time, twice through; or, on one renderer, three meshes swapped once through.
	/// </summary>
	public static MeshAnimator BuildFlipBook(Vector3 at, bool oneRenderer)
	{
		var book = new GameObject("FlipBook").AddComponent<MeshAnimator>();
		book.transform.position = at;
		if (oneRenderer) {
			book.useOneRenderer = true;
			book.myMeshFilter = book.gameObject.AddComponent<MeshFilter>();
			book.myRenderer = book.gameObject.AddComponent<MeshRenderer>();
			book.meshes = new[] { new Mesh { name = "Frame_0" }, new Mesh { name = "Frame_1" }, new Mesh { name = "Frame_2" } };
			book.renderers = new Renderer[0];
		} else {
			book.movementType = MovementType.BounceLoop;
			book.numberOfLoops = 1;
			book.renderers = new Renderer[4];
			for (int i = 0; i < 4; i++) {
				book.renderers[i] = Child(book.gameObject, "Frame_" + i).AddComponent<MeshRenderer>();
			}
		}
		return book;
	}

	/// <summary>A light of intensity 1 at the point that flickers.</summary>
	public static FluctuateLight BuildFlickeringLight(Vector3 at)
	{
		var flicker = new GameObject("FlickeringLight").AddComponent<FluctuateLight>();
		flicker.transform.position = at;
		flicker.animateLight = flicker.gameObject.AddComponent<Light>();
		return flicker;
	}

	/// <summary>Something drifting left and right about the point.</summary>
	public static BounceBackAndForth BuildDrifter(Vector3 at)
	{
		var drifter = new GameObject("Drifter").AddComponent<BounceBackAndForth>();
		drifter.transform.position = at;
		return drifter;
	}

	/// <summary>A turret hanging at the point that can turn its ray toward the target.</summary>
	public static RotateTowardPlayer BuildTurret(Vector3 at, Transform target)
	{
		var turret = new GameObject("Turret").AddComponent<RotateTowardPlayer>();
		turret.transform.position = at;
		turret.target = target;
		return turret;
	}

	/// <summary>
	/// What follows the player: a marker on it (by its tag), a sound source that follows it while
	/// told to, a lamp over the target's x at the point's height, a piece on one bone pointing at
	/// another; and a flag at the point counting the player's entries.
	/// </summary>
	public static ColliderFlag BuildFollowers(Vector3 at, Transform target, Transform boneA, Transform boneB)
	{
		new GameObject("Marker").AddComponent<TrackTarget>().targetTag = RegisterUniqueTag.Player;
		new GameObject("SoundSource").AddComponent<TrackTarget_AudioSource>().targetTag = RegisterUniqueTag.Player;
		var lamp = new GameObject("Lamp").AddComponent<TrackTransform>();
		lamp.transform.position = at;
		lamp.target = target;
		lamp.onlyX = true;
		lamp.rotation = false;
		var piece = new GameObject("Piece").AddComponent<TrackAnimatedBone>();
		piece.boneA = boneA;
		piece.boneB = boneB;
		var flag = new GameObject("Flag").AddComponent<ColliderFlag>();
		flag.transform.position = at;
		Box(flag.gameObject, new Vector2(.2f, 2), true);
		return flag;
	}

	/// <summary>
	/// The pitcher plant, its mouth centred on the point, where it bites: its magnet over the mouth
	/// (radius 1.5) taking light bugs in, its attack detectors a unit to each side, the despawner
	/// over the magnet's reach that it turns on as it closes (off until then), its animation; and a
	/// spawner at its centre that stirs up bugs from its pool around a player who comes in.
	/// </summary>
	public static PitcherLight_Puzzle BuildPitcher(Vector3 at)
	{
		var pitcher = new GameObject("PitcherLight").AddComponent<PitcherLight_Puzzle>();
		pitcher.transform.position = at;
		pitcher.animPitcher = Clips(Child(pitcher.gameObject, "Pitcher"), "Idle", "Attack", "Chew");
		pitcher.centerAttack = Child(pitcher.gameObject, "CenterAttack").transform;
		// Where the player's wheel is pulled to: at wheel height over the ground.
		pitcher.centerAttack.localPosition = new Vector3(0, .2f, 0);
		pitcher.lightBugPool = BuildFlierPool("PitcherBugs");
		pitcher.pitcherMagnet = BuildMagnetMaster("PitcherMagnet", at + new Vector3(0, 1, 0), 1.5f, 2, 20, 0);
		pitcher.despawner = BuildDeSpawner(new Vector2(at.x - 1.5f, at.y - .5f), new Vector2(at.x + 1.5f, at.y + 2.5f));
		pitcher.despawner.gameObject.SetActive(false);
		pitcher.detectorAttack = AttackDetector(pitcher.gameObject, "DetectorAttack", at + new Vector3(1, 1, 0));
		pitcher.detectorAttack_Left = AttackDetector(pitcher.gameObject, "DetectorAttack_Left", at + new Vector3(-1, 1, 0));
		BuildSpawner(new Vector2(at.x - .2f, at.y), new Vector2(at.x + .2f, at.y + 2), pitcher.lightBugPool, 4);
		return pitcher;
	}

	static Trigger AttackDetector(GameObject parent, string name, Vector3 at)
	{
		var detector = Child(parent, name).AddComponent<Trigger>();
		detector.transform.position = at;
		detector.triggerType = TriggerType.OnEveryEnter;
		detector.onlyUsePlayerYellowTrigger = true;
		Box(detector.gameObject, new Vector2(.2f, 2), true);
		return detector;
	}

	/// <summary>
	/// The eye wall of the rock beetles' squid: the plant at the point, whose magnet (radius 1) holds
	/// up to five light bugs; the squid's eye 8 units right, its magnet (radius 2, over the plant's
	/// and a lamp's) holding bugs for 6 s; the eye wall 3 units beyond it; the squid's and the wall's
	/// animations; the beam drawn from the squid to the wall while the eye looks.
	/// </summary>
	public static RockBeetlePuzzle BuildEyeWall(Vector3 at)
	{
		var puzzle = new GameObject("RockBeetlePuzzle").AddComponent<RockBeetlePuzzle>();
		puzzle.transform.position = at;
		puzzle.lightBugPool = BuildFlierPool("PlantBugs");
		puzzle.lightPlantMagnet = BuildMagnetMaster("LightPlant", at, 1, 0, 5, 0);
		puzzle.eyeMagnet = BuildMagnetMaster("SquidEye", at + new Vector3(8, 0, 0), 2, 2, 20, 6);
		puzzle.centerSquid = Child(puzzle.gameObject, "Squid").transform;
		puzzle.centerSquid.position = at + new Vector3(8, 1, 0);
		puzzle.animSquid = Clips(puzzle.centerSquid.gameObject, "Patrol", "EyeLook");
		puzzle.animSquid["Patrol"].clip.wrapMode = WrapMode.Loop;
		puzzle.animSquid["EyeLook"].clip.wrapMode = WrapMode.Loop;
		puzzle.centerEyeWall = Child(puzzle.gameObject, "EyeWall").transform;
		puzzle.centerEyeWall.position = at + new Vector3(11, 1, 0);
		puzzle.animEyeWall = Clips(puzzle.centerEyeWall.gameObject, "Closed", "Open", "Close");
		puzzle.lineRenderer = Child(puzzle.gameObject, "Beam").AddComponent<LineRenderer_Tracker>();
		puzzle.lineRenderer.lineRenderer = puzzle.lineRenderer.gameObject.AddComponent<LineRenderer>();
		puzzle.lineRenderer.targets = new[] { puzzle.centerSquid, puzzle.centerEyeWall };
		return puzzle;
	}

	/// <summary>A lamp the player carries: a magnet (radius 1.5) on it that takes bugs from a plant's
	/// (priority 1) and follows it.</summary>
	public static Magnet_Master BuildPlayerLamp()
	{
		var lamp = BuildMagnetMaster("PlayerLamp", Vector3.zero, 1.5f, 1, 20, 0);
		lamp.gameObject.AddComponent<TrackTarget>().targetTag = RegisterUniqueTag.Player;
		return lamp;
	}
}
