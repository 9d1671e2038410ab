using System.Collections.Generic;
using Synobex;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A rock beetle on top of a rock at the point. The path animation's clips (Idle, a 1 s Walk and
	/// WalkReverse) carry the beetle (moveMe) and its centre (beetleCenter, with the beetle's clips).
	/// The path detector lies 3 to the left of the rock, the attack detector 1.5 to the right, the
	/// body detector on the beetle; its jaws, around its body and 1.6 ahead of it, ragdoll the player.
	/// </summary>
	public static BeetleRock BuildBeetleRock(Vector3 at)
	{
		var go = Inactive("BeetleRock", at);
		var beetle = go.AddComponent<BeetleRock>();
		var path = Child(go, "Path");
		path.transform.localPosition = new Vector3(0, 1.5f, 0);
		beetle.animPath = Clips(path, "Idle", "Walk", "WalkReverse");
		beetle.moveMe = Child(path, "Beetle").transform;
		beetle.beetleCenter = Child(beetle.moveMe.gameObject, "Center").transform;
		beetle.animBeetle = Clips(beetle.beetleCenter.gameObject, "Idle", "WalkAgressive", "Walk", "Attack");
		beetle.detectorPath = Detector<Trigger>(go, "DetectorPath", new Vector2(-3, 1), new Vector2(1, 2));
		beetle.detectorAttack = Detector<Trigger>(go, "DetectorAttack", new Vector2(1.5f, 1), new Vector2(1, 2));
		beetle.detectorBody = Detector<Trigger>(beetle.moveMe.gameObject, "DetectorBody", Vector2.zero, new Vector2(1, .6f));
		Detector<Trigger_HurtPlayer>(beetle.beetleCenter.gameObject, "Jaws", new Vector2(-.8f, 0), new Vector2(2.2f, .6f)).hurtType = HurtType.Ragdoll;
		go.SetActive(true);
		return beetle;
	}

	/// <summary>A baby bat with its animator, asleep.</summary>
	public static BabyBat BuildBabyBat(Vector3 at)
	{
		var go = Inactive("BabyBat", at);
		go.AddComponent<Animator>();
		var bat = go.AddComponent<BabyBat>();
		go.SetActive(true);
		return bat;
	}

	/// <summary>
	/// The claw enemy encounter (ScrapperSequence or ScrapperSequence_Old) with pose A at the point:
	/// rootMove and rootFlip carrying the scrapper's clips and its electric claw 2 ahead of it, the
	/// crate with its places A (5 on) and B (15 on), and the detectors along the way: attack A
	/// (-4 to -2), switch A (2 to 3), come back (8 to 10), attack B (12 to 14), switch B (20.5 to 21.5),
	/// attack C (22 to 26). The level's checkpoints given are its checkpoint sets: the one before the
	/// escape, the one after (also stage 1), stage 2 and solved.
	/// </summary>
	public static T BuildScrapper<T>(Vector3 at, CheckPoint beforeEscape, CheckPoint afterEscape, CheckPoint stage2, CheckPoint solved) where T : ResetGate_CheckPoints
	{
		var go = Inactive(typeof(T).Name, at);
		var scrapper = go.AddComponent<T>();
		var rootMove = Child(go, "Move");
		var rootFlip = Child(rootMove, "Flip");
		var claw = Detector<Trigger_HurtPlayer>(rootFlip, "Claw", new Vector2(-2, 1), new Vector2(1.5f, 2));
		claw.hurtType = HurtType.Electricity;
		claw.gameObject.SetActive(false);
		var parts = new Dictionary<string, object> {
			{ "crate", Child(go, "Crate").transform },
			{ "cratePosA", Place(go, "CratePosA", 5) },
			{ "cratePosB", Place(go, "CratePosB", 15) },
			{ "colliderAttackClaw", claw.gameObject },
			{ "rootMove", rootMove.transform },
			{ "rootFlip", rootFlip.transform },
			{ "animScrapper", Clips(rootFlip, "Idle", "Attack", "Escape", "Electrocuted", "GoBackToIdle", "ComeBack") },
			{ "detectorAttack_A", Detector<Trigger>(go, "DetectorAttack_A", new Vector2(-3, 1), new Vector2(2, 4)) },
			{ "detectorSwitch_A", Detector<Trigger>(go, "DetectorSwitch_A", new Vector2(2.5f, 1), new Vector2(1, 4)) },
			{ "detectorComeBack", Detector<Trigger>(go, "DetectorComeBack", new Vector2(9, 1), new Vector2(2, 4)) },
			{ "detectorAttack_B", Detector<Trigger>(go, "DetectorAttack_B", new Vector2(13, 1), new Vector2(2, 4)) },
			{ "detectorSwitch_B", Detector<Trigger>(go, "DetectorSwitch_B", new Vector2(21, 1), new Vector2(1, 4)) },
			{ "detectorAttack_C", Detector<Trigger>(go, "DetectorAttack_C", new Vector2(24, 1), new Vector2(4, 4)) },
			{ "checkPoints_BeforeEscape", new[] { beforeEscape.gameObject } },
			{ "checkPoints_AfterEscape", new[] { afterEscape.gameObject } }
		};
		foreach (var part in parts) {
			typeof(T).GetField(part.Key).SetValue(scrapper, part.Value);
		}
		scrapper.checkPointsStage1 = new[] { afterEscape };
		scrapper.checkPointsStage2 = new[] { stage2 };
		scrapper.checkPointsSolved = new[] { solved };
		go.SetActive(true);
		return scrapper;
	}

	/// <summary>An Animation on the object holding 1 s clips of these names; Idle loops.</summary>
	static Animation Clips(GameObject go, params string[] names)
	{
		var anim = go.AddComponent<Animation>();
		foreach (var name in names) {
			anim.AddClip(new AnimationClip { name = name, wrapMode = name == "Idle" ? WrapMode.Loop : WrapMode.Default }, name);
		}
		return anim;
	}

	/// <summary>A player detector on a child: a trigger box that fires on every enter of the player's
	/// yellow trigger.</summary>
	static T Detector<T>(GameObject parent, string name, Vector2 at, Vector2 size) where T : Trigger
	{
		var child = Child(parent, name);
		child.transform.localPosition = at;
		Box(child, size, true);
		var detector = child.AddComponent<T>();
		detector.triggerType = TriggerType.OnEveryEnter;
		detector.onlyUsePlayerYellowTrigger = true;
		return detector;
	}

	static Transform Place(GameObject parent, string name, float x)
	{
		var place = Child(parent, name).transform;
		place.localPosition = new Vector3(x, 0, 0);
		return place;
	}
}
