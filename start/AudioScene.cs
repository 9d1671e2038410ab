using System;
using Synobex;
using UnityEngine;
using UnityEngine.Audio;

public static partial class Scenes
{
	/// <summary>
	/// The audio objects a scene holds: AudioControlU5 with its pool of AudioSpawns and its mixer
	/// groups and snapshots, and one RegisterAudio per sound enum whose entries cover every sound
	/// with a blank placeholder clip. Music and soundscapes loop; an audio log's clip outlasts its
	/// subtitles' last cue (log 5's, at 77.9 s). Built once: a scene that has them already keeps them.
	/// </summary>
	public static void BuildAudio()
	{
		if (UnityEngine.Object.FindObjectOfType<AudioControlU5>() != null) {
			return;
		}
		var audio = new GameObject("Audio");
		var control = audio.AddComponent<AudioControlU5>();
		var mixer = new AudioMixer { name = "Mixer" };
		control.audioMixer = mixer;
		foreach (var field in typeof(AudioControlU5).GetFields()) {
			if (field.FieldType == typeof(AudioMixerGroup)) {
				field.SetValue(control, new AudioMixerGroup { name = field.Name, audioMixer = mixer });
			}
			if (field.FieldType == typeof(AudioMixerSnapshot)) {
				field.SetValue(control, new AudioMixerSnapshot { name = field.Name, audioMixer = mixer });
			}
		}

		var prefab = Child(audio, "AudioSpawn");
		prefab.SetActive(false);
		var spawn = prefab.AddComponent<AudioSpawn>();
		spawn.audioSource = prefab.AddComponent<AudioSource>();
		control.audioPool = Child(audio, "AudioPool").AddComponent<SpawnPool>();
		control.audioPool.prefab = spawn;

		Register(audio, AudioCategories.Music, typeof(AudioMusic), 120f, true);
		Register(audio, AudioCategories.SoundScapes, typeof(AudioSoundscape), 60f, true);
		Register(audio, AudioCategories.AudioLog, typeof(AudioLogs), 80f, false);
		Register(audio, AudioCategories.SoundFx_Environment, typeof(AudioEnvironment), 1f, false);
		Register(audio, AudioCategories.SoundFx_Robot, typeof(AudioRobot), 1f, false);
		Register(audio, AudioCategories.SoundFx_Puzzle, typeof(AudioPuzzle), 1f, false);
		Register(audio, AudioCategories.SoundFx_Creatures, typeof(AudioCreatures), 1f, false);
		Register(audio, AudioCategories.SoundFx_UI, typeof(AudioInterface), 0.3f, false);
	}

	static void Register(GameObject parent, AudioCategories category, Type sounds, float length, bool loop)
	{
		var register = Child(parent, "RegisterAudio_" + category).AddComponent<RegisterAudio>();
		register.category = category;
		var names = Enum.GetNames(sounds);
		register.audioClip = new AudioClipData[names.Length];
		for (int i = 0; i < names.Length; i++) {
			register.audioClip[i] = new AudioClipData {
				id = Convert.ToInt32(Enum.Parse(sounds, names[i])),
				audioClip = new[] { AudioClip.Create(names[i], length) },
				loop = loop,
				fadeIn = loop ? 1f : 0f
			};
		}
	}

	/// <summary>
	/// An audio-log tape at that place: its renderer, its wave rings and their material, and a
	/// trigger the player picks it up through.
	/// </summary>
	public static AudioLogTrigger AudioLogTape(Vector3 position, AudioLogs log)
	{
		var tape = new GameObject("AudioLog_" + log).AddComponent<AudioLogTrigger>();
		tape.transform.position = position;
		tape.audioLog = log;
		tape.renderer_tape = tape.gameObject.AddComponent<MeshRenderer>();
		var waves = Child(tape.gameObject, "Waves");
		tape.transform_waves = waves.transform;
		tape.renderer_waves = waves.AddComponent<MeshRenderer>();
		tape.material_waves = new Material { name = "Waves" };
		Box(tape.gameObject, new Vector2(1, 2), true).offset = new Vector2(0, 1);
		return tape;
	}
}
