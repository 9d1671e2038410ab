using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;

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
		World.RunUntil(() => In(player, AIStateType_Player.Idle));
		return player;
	}

	static bool In(EntityPlayer player, AIStateType_Player state)
	{
		return player.GetCurrentStateEnum() == state;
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
		// The plant holds one flier at most (slaveMax 0), and lets go after 1.5 s.
		var plant = Scenes.BuildMagnetMaster("Plant", new Vector3(6, .5f, 0), 2.5f, 0, 0, 1.5f);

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
}
