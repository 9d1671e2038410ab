using System;
using System.Collections.Generic;
using RootMotion.FinalIK;
using Synobex;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Levels lie side by side, this far apart, so levels streamed in together do not overlap.</summary>
	const float levelSpacing = 1000f;
	/// <summary>Checkpoints stand this far apart along the floor, the first at the level's origin.</summary>
	public const float CheckPointSpacing = 10f;

	/// <summary>Registers a builder under every name of every level LevelManager plays (aliases too,
	/// since a level's name may come out in either spelling).</summary>
	static void RegisterLevels()
	{
		var played = new List<LevelName>(LevelManager.GetAllLevels());
		foreach (var name in Enum.GetNames(typeof(LevelName))) {
			var level = (LevelName)Enum.Parse(typeof(LevelName), name);
			if (played.Contains(level)) {
				EngineHost.RegisterScene(name, () => BuildLevel(level));
			}
		}
	}

	/// <summary>
	/// A level: its floor and its checkpoints (one per zone LevelManager counts, spaced along the
	/// floor from the level's origin), with the zones' keys. The first level loaded also gets the
	/// player, at the first checkpoint, with its key detectors, the game camera and the sky, and the
	/// audio and fader when the scene has none.
	/// </summary>
	public static void BuildLevel(LevelName level)
	{
		Act act;
		Chapter chapter;
		int checkPoints = FindChapter(level, out act, out chapter);
		var origin = new Vector3(Array.IndexOf(LevelManager.GetAllLevels(), level) * levelSpacing, 0, 0);

		var root = new GameObject(level.ToString());
		root.transform.position = origin;
		var floor = Block(new Vector2(origin.x - 10, -1), new Vector2(origin.x + checkPoints * CheckPointSpacing + 10, 0));
		floor.name = "Floor";
		floor.transform.SetParent(root.transform, true);
		for (int i = 0; i < checkPoints; i++) {
			var checkPoint = new GameObject("CheckPoint_" + (i + 1)).AddComponent<CheckPoint>();
			checkPoint.transform.SetParent(root.transform, false);
			checkPoint.transform.localPosition = new Vector3(i * CheckPointSpacing, 0, 0);
			checkPoint.act = act;
			checkPoint.chapter = chapter;
			checkPoint.zone = (Zone)i;
			Box(checkPoint.gameObject, new Vector2(1, 4), true).offset = new Vector2(0, 2);
		}
		BuildZoneKeys(root.transform, checkPoints);

		if (GoRegistry.Find(RegisterUniqueTag.Player) == null && UnityEngine.Object.FindObjectOfType<EntityPlayer>() == null) {
			BuildAudio();
			if (UnityEngine.Object.FindObjectOfType<FaderInOut>() == null) {
				BuildFader();
			}
			var player = BuildPlayer(origin);
			var camera = BuildGameCamera(player);
			BuildKeyDetectors(player, camera.GetComponent<Camera>());
		}
	}

	/// <summary>The checkpoint count of a level and the act and chapter it is.</summary>
	static int FindChapter(LevelName level, out Act act, out Chapter chapter)
	{
		var acts = new[] { Act.Act1, Act.Act2, Act.Act3 };
		var totals = new[] { LevelManager.GetTotals_Act1(), LevelManager.GetTotals_Act2(), LevelManager.GetTotals_Act3() };
		for (int i = 0; i < acts.Length; i++) {
			foreach (var pair in totals[i]) {
				if (LevelManager.GetLevelName(acts[i], pair.Key) == level) {
					act = acts[i];
					chapter = pair.Key;
					return pair.Value;
				}
			}
		}
		throw new ArgumentException("LevelManager does not play " + level);
	}

	/// <summary>A solid box of static ground between two corners.</summary>
	public static GameObject Block(Vector2 min, Vector2 max)
	{
		var block = new GameObject("Block");
		block.layer = Globals.layer_Static;
		block.transform.position = (min + max) / 2;
		block.AddComponent<BoxCollider2D>().size = max - min;
		return block;
	}

	/// <summary>A body of water between two corners: a trigger on the water layer.</summary>
	public static GameObject Water(Vector2 min, Vector2 max)
	{
		var water = new GameObject("Water");
		water.layer = Globals.layer_Water;
		water.transform.position = (min + max) / 2;
		Box(water, max - min, true);
		return water;
	}

	static void BuildFader()
	{
		var fader = new GameObject("Fader").AddComponent<FaderInOut>();
		fader.foreground = Child(fader.gameObject, "Foreground");
		fader.myMaterial = new Material { name = "Fader" };
	}

	/// <summary>
	/// The player robot with its feet at the point: its body (a rigid body and box on the player
	/// layer), the wheel, the chest with the yellow trigger and the ledge hinge, the model with its
	/// animator, skin and bones, the body parts that come apart, the effects, the jet pack flame and
	/// the IK. Built inactive and woken whole, as a scene's objects are.
	/// </summary>
	public static EntityPlayer BuildPlayer(Vector3 at)
	{
		// The names the game looks for: the player object, and its trigger collider.
		var go = Inactive("_CharacterController", at);
		go.layer = Globals.layer_Player;
		go.tag = "Player";
		var player = go.AddComponent<EntityPlayer>();
		player.body = go.AddComponent<Rigidbody2D>();
		player.bodyCollider = go.AddComponent<BoxCollider2D>();
		player.bodyCollider.size = new Vector2(.5f, 1.1f);
		player.bodyCollider.offset = new Vector2(0, .55f);
		go.AddComponent<DummyEntityPlayer>().player = player;

		player.motionWheel = Child(go, "Wheel").transform;
		player.motionWheel.localPosition = new Vector3(0, .2f, 0);
		player.chest = Child(go, "Chest").transform;
		player.chest.localPosition = new Vector3(0, .4f, 0);
		var yellow = Child(player.chest.gameObject, "CharacterTrigger");
		yellow.layer = Globals.layer_Player;
		var trigger = yellow.AddComponent<BoxCollider2D>();
		trigger.isTrigger = true;
		trigger.size = new Vector2(.4f, .9f);
		trigger.offset = new Vector2(0, .15f);
		var dummy = yellow.AddComponent<DummyEntityPlayer>();
		dummy.player = player;
		dummy.ignore = false;
		player.playerColliders = new Collider2D[] { player.bodyCollider, trigger };
		// The arm's hinge holds on to the world while it is connected, so it does not ride the body.
		player.ledgeHinge = new GameObject("PlayerLedgeHinge").transform;
		player.ledgeHinge.gameObject.AddComponent<HingeJoint2D>().enabled = false;
		player.jetPackFlame = Child(player.chest.gameObject, "JetPackFlame");

		player.model = Child(go, "Model").transform;
		player.animator = player.model.gameObject.AddComponent<Animator>();
		player.bodyMaterial = new Material { name = "RobotBody" };
		var skin = Child(player.model.gameObject, "Skin").AddComponent<SkinnedMeshRenderer>();
		skin.sharedMaterial = player.bodyMaterial;
		var bones = BuildBones(player.model);

		player.fxRoot = Child(go, "Fx").transform;
		foreach (var fx in new[] { "Dematerialize", "BlueElectricity", "Bomb", "Laser", "Burning", "WaterTrail" }) {
			Child(player.fxRoot.gameObject, fx);
		}
		player.fullBodyBipedIK = go.AddComponent<FullBodyBipedIK>();
		player.grounderFBBIK = go.AddComponent<GrounderFBBIK>();
		player.bodyParts = BuildBodyParts(player, bones);

		go.SetActive(true);
		return player;
	}

	/// <summary>The rig's bones, by name, placed on a robot a little over a unit tall.</summary>
	static Dictionary<BoneNameEnum, Transform> BuildBones(Transform model)
	{
		var places = new Dictionary<BoneNameEnum, Vector3> {
			{ BoneNameEnum.SPINE_ROOT, new Vector3(0, .45f) }, { BoneNameEnum.SPINE_CENTER, new Vector3(0, .65f) },
			{ BoneNameEnum.SPINE_TOP, new Vector3(0, .85f) }, { BoneNameEnum.HEAD, new Vector3(0, .9f) },
			{ BoneNameEnum.HEAD_TIP, new Vector3(0, 1.1f) },
			{ BoneNameEnum.L_SHOULDER, new Vector3(-.2f, .85f) }, { BoneNameEnum.L_ELBOW, new Vector3(-.25f, .65f) },
			{ BoneNameEnum.L_WRIST, new Vector3(-.25f, .45f) }, { BoneNameEnum.R_SHOULDER, new Vector3(.2f, .85f) },
			{ BoneNameEnum.R_ELBOW, new Vector3(.25f, .65f) }, { BoneNameEnum.R_WRIST, new Vector3(.25f, .45f) },
			{ BoneNameEnum.L_HIP, new Vector3(-.1f, .45f) }, { BoneNameEnum.L_KNEE, new Vector3(-.1f, .25f) },
			{ BoneNameEnum.L_ANKLE, new Vector3(-.1f, .05f) }, { BoneNameEnum.R_HIP, new Vector3(.1f, .45f) },
			{ BoneNameEnum.R_KNEE, new Vector3(.1f, .25f) }, { BoneNameEnum.R_ANKLE, new Vector3(.1f, .05f) }
		};
		var bones = new Dictionary<BoneNameEnum, Transform>();
		foreach (var place in places) {
			var bone = Child(model.gameObject, BoneName.GetFromEnum(place.Key).GetName()).transform;
			bone.localPosition = place.Value;
			bones[place.Key] = bone;
		}
		return bones;
	}

	/// <summary>One body part per BodyPartType, each between a root and a tip bone, with its geometry
	/// (shown once it comes apart), its skin, and a collider with a body of its own.</summary>
	static BodyPartsManager BuildBodyParts(EntityPlayer player, Dictionary<BoneNameEnum, Transform> bones)
	{
		var rig = new Dictionary<BodyPartType, BoneNameEnum[]> {
			{ BodyPartType.Head, new[] { BoneNameEnum.HEAD, BoneNameEnum.HEAD_TIP } },
			{ BodyPartType.Body, new[] { BoneNameEnum.SPINE_ROOT, BoneNameEnum.SPINE_TOP } },
			{ BodyPartType.L_Arm_T, new[] { BoneNameEnum.L_SHOULDER, BoneNameEnum.L_ELBOW } },
			{ BodyPartType.L_Arm_B, new[] { BoneNameEnum.L_ELBOW, BoneNameEnum.L_WRIST } },
			{ BodyPartType.R_Arm_T, new[] { BoneNameEnum.R_SHOULDER, BoneNameEnum.R_ELBOW } },
			{ BodyPartType.R_Arm_B, new[] { BoneNameEnum.R_ELBOW, BoneNameEnum.R_WRIST } },
			{ BodyPartType.L_Leg_T, new[] { BoneNameEnum.L_HIP, BoneNameEnum.L_KNEE } },
			{ BodyPartType.L_Leg_B, new[] { BoneNameEnum.L_KNEE, BoneNameEnum.L_ANKLE } },
			{ BodyPartType.R_Leg_T, new[] { BoneNameEnum.R_HIP, BoneNameEnum.R_KNEE } },
			{ BodyPartType.R_Leg_B, new[] { BoneNameEnum.R_KNEE, BoneNameEnum.R_ANKLE } }
		};
		var manager = Child(player.gameObject, "BodyParts").AddComponent<BodyPartsManager>();
		manager.player = player;
		var parts = new List<BodyPartController>();
		foreach (var entry in rig) {
			var part = Child(manager.gameObject, entry.Key.ToString()).AddComponent<BodyPartController>();
			part.owner = player;
			part.bodyPartType = entry.Key;
			part.boneRootName = entry.Value[0];
			part.boneTipName = entry.Value[1];
			part.boneGeoParentName = entry.Value[0];
			part.geometry = Child(part.gameObject, "Geometry").transform;
			part.geometry.gameObject.AddComponent<MeshRenderer>();
			part.skin = Child(part.gameObject, "Skin").transform;
			part.skin.gameObject.AddComponent<MeshRenderer>();
			part.myCollider = Child(part.gameObject, "Collider");
			part.myCollider.transform.position = bones[entry.Value[0]].position;
			part.myCollider.AddComponent<Rigidbody2D>().isKinematic = true;
			part.myCollider.AddComponent<BoxCollider2D>().size = new Vector2(.1f, .2f);
			if (entry.Key != BodyPartType.Body) {
				part.gameObject.AddComponent<HingeJoint2D>();
			}
			parts.Add(part);
		}
		manager.bodyParts = parts.ToArray();
		return manager;
	}

	/// <summary>The game camera following the player's chest, with its shake on a child.</summary>
	public static SmoothCamera2DXtremeLiteRad BuildGameCamera(EntityPlayer player)
	{
		var go = new GameObject("GameCamera");
		go.AddComponent<Camera>();
		go.transform.position = player.transform.position + new Vector3(0, 1.5f, -10);
		var follow = go.AddComponent<SmoothCamera2DXtremeLiteRad>();
		follow.target = player.chest;
		follow.cameraShake = Child(go, "CameraShake").AddComponent<CameraShake>();
		return follow;
	}
}
