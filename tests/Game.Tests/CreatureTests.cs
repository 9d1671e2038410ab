using System;
using System.Collections.Generic;
using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// The creatures' jobs, each in the first level built by the start's builder, with the creature
/// added by its builder and the player put in place.
/// </summary>
public class CreatureTests
{
	static EntityPlayer LoadLevel()
	{
		EngineHost.LoadScene(LevelName.Act1_Chapter1.ToString());
		var player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
		// Standing on the first checkpoint, it becomes the spawn point.
		World.RunUntil(() => player.GetSpawnPoint() != null, 1);
		Assert.True(In(player, AIStateType_Player.Idle));
		return player;
	}

	/// <summary>Puts the player down at x on the floor, standing.</summary>
	static void Place(EntityPlayer player, float x, float y = 0)
	{
		player.transform.position = new Vector3(x, y, 0);
		EngineHost.Frame();
	}

	/// <summary>Whether a sound of that name is playing now.</summary>
	static bool Sounding(object sound)
	{
		return AudioControlU5.Instance.audioPool.GetSpawnedObjects().Cast<AudioSpawn>().Any(s => s.ClipName() == sound.ToString());
	}

	[Fact]
	public void MagnetFliersAreSpawnedCapturedReleasedAndDespawned() { World.Run(Fliers); }
	static void Fliers()
	{
		var player = LoadLevel();
		var pool = Scenes.BuildFlierPool("Fliers");
		Scenes.BuildSpawner(new Vector2(5.5f, 0), new Vector2(6.5f, 2), pool, 1);
		// The plant holds one flier at most (slaveMax 1), and lets go after 1.5 s.
		var plant = Scenes.BuildMagnetMaster("Plant", new Vector3(6, .5f, 0), 2.5f, 0, 1, 1.5f);

		// Walking in stirs up two fliers, one per collider of the player; the plant takes the first only.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => pool.CalculateActiveTotal() == 2, 3);
		Input.Release(KeyCode.RightArrow);
		Assert.True(Sounding(AudioCreatures.Magnet_Spawn));
		World.RunUntil(() => plant.slaves == 1, .1f);
		var fliers = pool.GetSpawnedObjects().Cast<Magnet_Slave>().ToArray();
		Assert.Equal(1, plant.slaves);
		var held = fliers.Single(f => f.hasOwner);
		var free = fliers.Single(f => !f.hasOwner);
		Assert.Equal(1.6f, held.flapAnim["Flap"].speed);
		Assert.True(held.onMagnetVisual.enabled);

		// The held one hovers about the plant, and is let go after 1.5 s.
		var from = held.transform.position;
		EngineHost.Run(.5f);
		Assert.NotEqual(from, held.transform.position);
		Assert.True(Vector3.Distance(held.transform.position, plant.transform.position) < 4);
		World.RunUntil(() => !held.hasOwner, 1.5f);
		Assert.Equal(0, plant.slaves);
		Assert.True(Sounding(AudioCreatures.Magnet_Despawn));

		// A weed takes both; a lamp of higher priority takes them from it; the weed does not take them back.
		var weed = Scenes.BuildMagnetMaster("Weed", new Vector3(6, .5f, 0), 3, 0, 20, 0);
		EngineHost.Run(.1f);
		Assert.Equal(2, weed.slaves);
		var lamp = Scenes.BuildMagnetMaster("Lamp", new Vector3(6, .5f, 0), 3, 1, 20, 0);
		EngineHost.Run(.1f);
		Assert.Equal(0, weed.slaves);
		Assert.Equal(2, lamp.slaves);
		weed.transform.position += Vector3.right * 10;
		EngineHost.Run(.1f);
		weed.transform.position -= Vector3.right * 10;
		EngineHost.Run(2);
		Assert.Equal(2, lamp.slaves);
		Assert.Equal(0, weed.slaves);

		// A despawner moved over them takes them back into the pool, and the lamp lets go.
		Scenes.BuildDeSpawner(new Vector2(2, -3), new Vector2(10, 4));
		EngineHost.Run(.1f);
		Assert.Equal(0, pool.CalculateActiveTotal());
		Assert.Equal(0, lamp.slaves);
		Assert.False(held.gameObject.activeSelf);
	}

	[Fact]
	public void EelSwimsSpeedsUpShocksAndIsReset() { World.Run(EelJob); }
	static void EelJob()
	{
		var player = LoadLevel();
		var eel = Scenes.BuildEel(new Vector3(4, .7f, 0), new Vector3(14, .7f, 0), 2);

		// Out to B in 5 s, turning round at the end, and back.
		World.RunUntil(() => eel.transform.position.x > 13, 5);
		Assert.True(eel.detector.transform.position.x > eel.transform.position.x);
		World.RunUntil(() => eel.transform.position.x < 12.5f, 3);
		Assert.Equal(180f, eel.rootRotation.eulerAngles.y, 1);
		Assert.Equal(1f, eel.animator.speed);

		// Its detector, ahead of it, finds the player: it hurries; touching the player shocks it and
		// the eel holds still.
		Place(player, 8);
		World.RunUntil(() => eel.animator.speed == 3, 2);
		Assert.True(Sounding(AudioCreatures.Sweep_Elec_Eel_Swim_10_Loop));
		World.RunUntil(() => player.IsGameOver(), 3);
		Assert.True(In(player, AIStateType_Player.GameOver_Electricity));
		Assert.True(eel.animator.GetBool(eel.animAttack));
		Assert.True(Sounding(AudioRobot.electric_eel_swim_fast_loop));
		var at = eel.transform.position;
		EngineHost.Run(.5f);
		Assert.Equal(at, eel.transform.position);

		// The respawn resets it: back at A, swimming.
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 2);
		Assert.Equal(4f, eel.transform.position.x, 1);
		Assert.False(eel.animator.GetBool(eel.animAttack));
		Assert.True(eel.animator.GetBool(eel.animSwim));
		EngineHost.Run(.5f);
		Assert.True(eel.transform.position.x > 4.1f);
	}

	[Fact]
	public void DeepSeaFishBitesThePlayerAndStopsTheEelAndBlinks() { World.Run(Fish); }
	static void Fish()
	{
		var player = LoadLevel();
		var eel = Scenes.BuildEel(new Vector3(20, 3, 0), new Vector3(32, 3, 0), 2);
		var fish = Scenes.BuildDeepSeaFish(new Vector3(33, 1.5f, 0), eel);
		var skin = player.GetComponentInChildren<SkinnedMeshRenderer>();

		// The player walks into its mouth: eaten, and back at the checkpoint with the fish reset.
		Place(player, 31);
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.IsGameOver(), 1);
		Input.Release(KeyCode.RightArrow);
		Assert.True(In(player, AIStateType_Player.DeathByFish));
		Assert.True(fish.seaFishAnim.IsPlaying("Attack"));
		Assert.True(Sounding(AudioPuzzle.cre_deep_fish_atk));
		Assert.True(fish.blinkAnim.IsPlaying("Close"));
		Assert.False(skin.enabled);
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 2);
		Assert.True(skin.enabled);
		Assert.True(fish.seaFishAnim.IsPlaying("Idle"));

		// It blinks while it waits.
		World.RunUntil(() => fish.blinkAnim.IsPlaying("Blink"), 3);

		// The eel swims into its detector, far from the player: the fish bites it and it stops at the
		// fish; the fish takes its other collider.
		World.RunUntil(() => fish.colliderB.gameObject.activeSelf, 6);
		Assert.False(fish.colliderA.gameObject.activeSelf);
		Assert.True(In(player, AIStateType_Player.Idle));
		EngineHost.Run(1.1f);
		Assert.Equal(fish.transform.position, eel.transform.position);
		Assert.True(fish.seaFishAnim.IsPlaying("Chew"));
		EngineHost.Run(1);
		Assert.Equal(fish.transform.position, eel.transform.position);
	}

	[Fact]
	public void WaterSpiderMissesStabsAndIsReset() { World.Run(Spider); }
	static void Spider()
	{
		var player = LoadLevel();
		var spider = Scenes.BuildWaterSpider(new Vector3(8, 10, 0), new Vector2(5, -1), new Vector2(14, 3));
		Func<AIStateType_WaterSpider> state = () => spider.fsm.GetCurrentState().ID;
		EngineHost.Frame();
		Assert.Equal(AIStateType_WaterSpider.Idle, state());
		Assert.True(Sounding(AudioCreatures.Swamp_Spider_Idle));
		var rest = spider.spiderRoot.position;

		// Feet in a puddle, the player is left alone.
		Scenes.Water(new Vector2(10, -1), new Vector2(12, .2f));
		Place(player, 11);
		EngineHost.Run(2);
		Assert.True(player.waterScan.isFeetInWater);
		Assert.Equal(AIStateType_WaterSpider.Idle, state());

		// Too far to the side: its aim is held to 22 degrees, the dive falls short, and it goes back.
		Place(player, 13.2f);
		var seen = new List<AIStateType_WaterSpider> { state() };
		World.RunUntil(() => {
			if (seen[seen.Count - 1] != state()) seen.Add(state());
			return seen.Count > 1 && state() == AIStateType_WaterSpider.Idle;
		}, 4);
		Assert.Equal(new[] { AIStateType_WaterSpider.Attack, AIStateType_WaterSpider.AttackFailed,
			AIStateType_WaterSpider.GoBackToIdle, AIStateType_WaterSpider.Idle }, seen);
		Assert.Equal(rest, spider.spiderRoot.position);
		Assert.True(In(player, AIStateType_Player.Idle));

		// Under it, the tip stabs the player, who is pinned and carried up.
		Place(player, 9);
		World.RunUntil(() => state() == AIStateType_WaterSpider.AttackSuccess, 3);
		Assert.True(Sounding(AudioCreatures.Swamp_Spider_Stab));
		Assert.True(In(player, AIStateType_Player.PinnedInWater));
		Assert.True(spider.spiderTongue.enabled);
		var body = player.bodyParts.GetBodyPart(BodyPartType.Body).transform;
		var pinnedAt = body.position.y;
		EngineHost.Run(.5f);
		Assert.Equal(rest, spider.spiderRoot.position);
		Assert.True(body.position.y > pinnedAt + .5f);

		// The respawn resets it to its rest pose in Idle.
		spider.spiderRoot.position += Vector3.down;
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 4);
		Assert.Equal(rest, spider.spiderRoot.position);
		Assert.Equal(AIStateType_WaterSpider.Idle, state());
		Assert.False(spider.spiderTongue.enabled);
	}

	/// <summary>The respawn at the last checkpoint, which resets the world, as after a death.</summary>
	static void Respawn(EntityPlayer player)
	{
		player.ForceChangeState((int)AIStateType_Player.Void, null);
		EngineHost.Frame();
	}

	[Fact]
	public void MoleBeetleLungesPinsStunsAndIsReset() { World.Run(Mole); }
	static void Mole()
	{
		var player = LoadLevel();
		var beetle = Scenes.BuildMoleBeetle(new Vector3(8, -8, 0), new Vector2(6, -1), new Vector2(10, 3));
		var root = beetle.moleRoot;
		var start = root.position;

		// The player comes over it: it lunges up, stopping short of the chest with its pin on it.
		Place(player, 8);
		Assert.True(beetle.beetleAnim.IsPlaying("Attack"));
		Assert.True(Sounding(AudioCreatures.cre_mole_beetle_attack));
		World.RunUntil(() => In(player, AIStateType_Player.MovingJumpingPivot), 1);
		Assert.Equal(player.chest.position.y - 4.716756f, root.position.y, 2);
		Assert.Equal(beetle.pin.position.y, player.chest.position.y, 2);
		Assert.True(player.body.isKinematic);

		// 1.4 s after the lunge began, the player is stunned for 2 s, then stands again.
		World.RunUntil(() => In(player, AIStateType_Player.Stunned), 1);
		Assert.True(Sounding(AudioRobot.rob_rolling_obstacle_activated));
		Assert.False(player.body.isKinematic);
		EngineHost.Run(1.9f);
		Assert.True(In(player, AIStateType_Player.Stunned));
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 1);

		// It strikes once until the reset puts it back.
		EngineHost.Run(1);
		Assert.True(In(player, AIStateType_Player.Idle));
		Respawn(player);
		Assert.Equal(start, root.position);
		Assert.Equal(180f, root.eulerAngles.z, 1);
		Assert.True(beetle.beetleAnim.IsPlaying("Idle"));
		Place(player, 8);
		Assert.True(beetle.beetleAnim.IsPlaying("Attack"));
	}

	[Fact]
	public void FloatingSpongeBlowsBouncesAndIsReset() { World.Run(Sponge); }
	static void Sponge()
	{
		var player = LoadLevel();
		// The sponge blows up over the ground to its left, a little harder than the robot weighs.
		var sponge = Scenes.BuildFloatingSponge(new Vector3(8, 2, 0), new Vector2(3, 0), new Vector2(5, 6), new Vector2(0, 42));
		var wind = sponge.wind;
		Place(player, 4);

		// Half an interval in, it blows for 2 s: the player standing in its wind is lifted.
		Assert.Equal(Vector2.zero, wind.force);
		World.RunUntil(() => wind.force != Vector2.zero, 2.1f);
		Assert.True(sponge.spongeAnim.IsPlaying("Blow"));
		Assert.True(Sounding(AudioCreatures.Block_Blow));
		EngineHost.Run(1.5f);
		Assert.True(player.transform.position.y > .5f);
		World.RunUntil(() => wind.force == Vector2.zero, 1);
		Assert.True(sponge.spongeAnim.IsPlaying("Idle"));
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 3);
		Assert.Equal(0f, player.transform.position.y, 2);

		// Landing on it: it bounces the player, pulls it onto its top, and blows no more.
		Place(player, 8, 4);
		World.RunUntil(() => In(player, AIStateType_Player.BounceLow), 1);
		Assert.True(sponge.spongeAnim.IsPlaying("Attack"));
		Assert.True(Sounding(AudioCreatures.Block_Attack));
		EngineHost.Run(1);
		Assert.Equal(8f, player.motionWheel.position.x, 2);
		Assert.Equal(2.45f, player.motionWheel.position.y, 1);
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 3);
		Assert.Equal(2.25f, player.transform.position.y, 2);
		EngineHost.Run(4);
		Assert.Equal(Vector2.zero, wind.force);

		// The reset sets it blowing again.
		Respawn(player);
		Assert.True(sponge.spongeAnim.IsPlaying("Idle"));
		World.RunUntil(() => wind.force != Vector2.zero, 2.1f);
	}

	[Fact]
	public void LightHouseFindsASpotFlashesFiresAndIsReset() { World.Run(LightHouseJob); }
	static void LightHouseJob()
	{
		var player = LoadLevel();
		var zone = Scenes.BuildLightHouse(new Vector3(10, 0, 0), 5, 15);
		var lightHouse = zone.lightHouse;
		var beam = lightHouse.rays[0];
		// A roof over x 12: no beam can come down within 0.75 of it.
		Scenes.Block(new Vector2(11.4f, 3), new Vector2(12.6f, 3.2f));

		// Under the roof, its rays find the nearest open ground beside the player, 2 to the right.
		Place(player, 12);
		Assert.Equal(14f, lightHouse.rayMove.transform.position.x, 2);
		Assert.True(Sounding(AudioEnvironment.LightHouse_PulseLoop_01));
		World.RunUntil(() => lightHouse.raysFlash[0].activeSelf, .2f);
		Assert.False(beam.activeSelf);
		World.RunUntil(() => beam.activeSelf, 1.1f);
		Assert.False(lightHouse.raysFlash[0].activeSelf);
		Assert.True(Sounding(AudioEnvironment.LightHouse_Beam_01));
		EngineHost.Run(.5f);
		Assert.True(In(player, AIStateType_Player.Idle));

		// The beam lasts 2 s, then it cools down for 1.8 to 2.5 s before the next.
		World.RunUntil(() => !beam.activeSelf, 1.6f);
		var off = Time.time;
		Place(player, 8);
		World.RunUntil(() => lightHouse.raysFlash[0].activeSelf, 2.6f);
		Assert.InRange(Time.time - off, 1.8f, 2.6f);
		Assert.Equal(8f, lightHouse.rayMove.transform.position.x, 2);

		// In the open it strikes the player; the beam stays while the player dies, and the reset puts
		// it out.
		World.RunUntil(() => player.IsGameOver(), 1.1f);
		Assert.True(In(player, AIStateType_Player.GameOver_Lighthouse));
		EngineHost.Run(2.2f);
		Assert.True(beam.activeSelf);
		World.RunUntil(() => In(player, AIStateType_Player.Idle), 1);
		Assert.False(beam.activeSelf);
		Assert.False(lightHouse.raysFlash[0].activeSelf);
	}

	[Fact]
	public void LightTrapPlantDropsWhenItsMagnetIsFullAndIsReset() { World.Run(Plant); }
	static void Plant()
	{
		var player = LoadLevel();
		var plant = Scenes.BuildLightTrapPlant(new Vector3(12, 0, 0), new Vector3(9.5f, .5f, 0), 2.5f, 3, 2);
		var pool = Scenes.BuildLightBugPool("LightBugs");
		Scenes.BuildSpawner(new Vector2(9, 0), new Vector2(10, 2), pool, 10);
		var released = 0;
		Action enter = () => {
			Place(player, 7);
			EngineHost.Run(.05f);
			Place(player, 9.5f);
			EngineHost.Run(.05f);
		};

		// Coming into the grass stirs up two bugs; the magnet pulls them in, then lets them go after 2 s.
		enter();
		Assert.Equal(2, pool.CalculateActiveTotal());
		var bugs = pool.GetSpawnedObjects();
		foreach (var bug in bugs) bug.GetComponent<MagnetAttracted>().OnReleaseFromMagnet += (s, e) => released++;
		var far = bugs.Max(b => Vector2.Distance(b.transform.position, plant.magnet.transform.position));
		EngineHost.Run(.5f);
		Assert.True(bugs.All(b => Vector2.Distance(b.transform.position, plant.magnet.transform.position) < far - .5f));
		World.RunUntil(() => released == 2, 2);
		Assert.True(plant.deathZone.activeSelf);

		// Three at once fill it: the death zone goes off and the plant drops; it times them no more.
		enter();
		enter();
		Assert.False(plant.deathZone.activeSelf);
		Assert.Equal(-.5f, plant.transform.position.y, 3);
		Assert.False(plant.magnet.timedSnap);

		// The reset restores it.
		Respawn(player);
		Assert.True(plant.deathZone.activeSelf);
		Assert.Equal(0f, plant.transform.position.y, 3);
	}
}
