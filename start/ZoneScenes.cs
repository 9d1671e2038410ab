using Synobex;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Zone keys lie on the Ignore Raycast layer, out of the game's ray casts; the detectors look there.</summary>
	const int zoneKeyLayer = 2;

	/// <summary>The shared materials the zones colour: the scenery's ambient colour and the sky.</summary>
	static readonly Material ambientMaterial = new Material { name = "Ambient" };
	static readonly Material skyMaterial = new Material { name = "Sky" };

	/// <summary>The zones' looks, taken in turn along a level.</summary>
	static readonly Color[] ambientColors = { new Color(1, .8f, .6f), new Color(.6f, .7f, 1), new Color(.7f, 1, .7f), new Color(.9f, .9f, .8f) };
	static readonly Color[] skyTops = { new Color(.1f, .2f, .5f), new Color(.5f, .2f, .1f), new Color(0, 0, .1f), new Color(.1f, .4f, .2f) };
	static readonly Color[] skyBottoms = { new Color(.6f, .8f, 1), new Color(1, .7f, .4f), new Color(.2f, .2f, .4f), new Color(.6f, 1, .7f) };
	static readonly Color[] fogColors = { new Color(.7f, .8f, .9f), new Color(.9f, .7f, .5f), new Color(.1f, .1f, .2f), new Color(.5f, .7f, .5f) };

	/// <summary>
	/// One key of each kind per zone, over the stretch of floor around the zone's checkpoint; the
	/// soundscapes alternate. Past the first and last checkpoints' stretches no key lies. The floor
	/// shows the ambient colour.
	/// </summary>
	static void BuildZoneKeys(Transform level, int zones)
	{
		level.Find("Floor").gameObject.AddComponent<MeshRenderer>().sharedMaterial = ambientMaterial;
		for (int i = 0; i < zones; i++) {
			var zone = new GameObject("Zone_" + (i + 1));
			zone.transform.SetParent(level, false);
			zone.transform.localPosition = new Vector3(i * CheckPointSpacing, 0, 0);
			int look = i % ambientColors.Length;
			ZoneKey<AmbientKey>(zone).ambientColor = ambientColors[look];
			var sky = ZoneKey<SkyKey>(zone);
			sky.colorTop = skyTops[look];
			sky.colorBottom = skyBottoms[look];
			var fog = ZoneKey<FogKey>(zone);
			fog.hasFog = true;
			fog.fogColor = fogColors[look];
			fog.nearFog = 5 + 5 * look;
			fog.farFog = 60 + 20 * look;
			ZoneKey<SoundscapeKey>(zone).primary = i % 2 == 0 ? AudioSoundscape.Ambience_01 : AudioSoundscape.Ambience_02;
		}
	}

	/// <summary>A zone key: a trigger box tagged with the key's kind, which its detector reads.</summary>
	public static T ZoneKey<T>(GameObject zone) where T : ZoneKey
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.SetParent(zone.transform, false);
		go.layer = zoneKeyLayer;
		go.tag = typeof(T).Name;
		Box(go, new Vector2(CheckPointSpacing, 30), true).offset = new Vector2(0, 14);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The zone key detectors on the player's chest, each tagged with the kind of key it reads, and
	/// the sky that fills the game camera's view behind the level.
	/// </summary>
	static void BuildKeyDetectors(EntityPlayer player, Camera camera)
	{
		KeyDetector<AmbientKeyDetector>(player, "AmbientKey").materialsAmbientColor = new[] { ambientMaterial };
		KeyDetector<SkyKeyDetector>(player, "SkyKey").materialSky = skyMaterial;
		KeyDetector<FogKeyDetector>(player, "FogKey");
		KeyDetector<SoundscapeDetector>(player, "SoundscapeKey");

		var sky = new GameObject("Sky").AddComponent<AutoSizeToScreen_Perspective>();
		sky.myCamera = camera;
		sky.gameObject.AddComponent<MeshRenderer>().sharedMaterial = skyMaterial;
	}

	static T KeyDetector<T>(EntityPlayer player, string keyTag) where T : KeyDetector
	{
		var go = Child(player.chest.gameObject, typeof(T).Name);
		go.tag = keyTag;
		var detector = go.AddComponent<T>();
		detector.layerMask = 1 << zoneKeyLayer;
		return detector;
	}

	/// <summary>The end's animatic, streamed in by the end sequence: its manager and the one clip it plays.</summary>
	static void BuildAnimatic()
	{
		var manager = new GameObject("AnimaticManager").AddComponent<AnimaticManager>();
		manager.animatic = manager.gameObject.AddComponent<Animation>();
		manager.animatic.clip = new AnimationClip { name = "CE3_Animatic", length = 20 };
	}
}
