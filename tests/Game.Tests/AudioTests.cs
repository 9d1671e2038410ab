using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;
using static World;
using static Front;

/// <summary>
/// The audio jobs, in the scenes the start builds: sounds and music through AudioBridge and the
/// pool, soundscapes, audio triggers, audio logs.
/// </summary>
public class AudioTests
{
	static SpawnPool Pool { get { return AudioControlU5.Instance.audioPool; } }

	[Fact]
	public void SoundsPlayFadeStopAndReturnToThePool() { World.Run(Sounds); }
	static void Sounds()
	{
		var player = LoadLevel();

		// A sound at a place plays its registered clip through its category's group, then returns.
		var shunk = AudioBridge.PlayFx(AudioRobot.Shunk_Small, new Vector3(3, 1, 0));
		Assert.Equal("Audio_SoundFx_Robot_Shunk_Small", shunk.name);
		Assert.True(shunk.IsPlaying());
		Assert.Equal(AudioControlU5.Instance.SoundFx_Robot, shunk.audioSource.outputAudioMixerGroup);
		Assert.Equal(new Vector3(3, 1, 0), shunk.transform.position);
		EngineHost.Run(1.1f);
		Assert.False(shunk.IsActive);
		Assert.False(shunk.gameObject.activeSelf);

		// A sound on a transform follows it and comes back under the pool.
		var step = AudioBridge.PlayFx(AudioRobot.FootStep_Metal, player.chest);
		Assert.Equal(player.chest, step.transform.parent);
		EngineHost.Run(1.1f);
		Assert.Equal(Pool.transform, step.transform.parent);

		// Music fades in, is muted with everything, fades out on stop and is kept for the next play.
		AudioBridge.PlayMusic(AudioMusic.MainMenu, 1f);
		var music = Pool.GetSpawnedObjects().Cast<AudioSpawn>().Single(s => s.name == "Audio_Music_MainMenu");
		EngineHost.Run(0.5f);
		Assert.InRange(music.GetVolume(), 0.3f, 0.7f);
		AudioBridge.MuteAllAudio();
		Assert.True(music.audioSource.mute);
		Assert.True(AudioBridge.PlayFx(AudioInterface.MainMenu_Select).audioSource.mute);
		AudioBridge.UnMuteAllAudio();
		Assert.False(music.audioSource.mute);
		EngineHost.Run(0.6f);
		Assert.Equal(1f, music.GetVolume());
		AudioBridge.StopMusic(AudioMusic.MainMenu, 0.5f);
		EngineHost.Run(0.7f);
		Assert.False(music.IsPlaying());
		Assert.True(music.IsActive);
		AudioBridge.PlayMusic(AudioMusic.MainMenu, 1f);
		Assert.True(music.IsPlaying());

		// Playing another track stops the first.
		AudioBridge.PlayMusic(AudioMusic.V3_end_credits, 1f);
		EngineHost.Run(1.1f);
		Assert.False(music.IsPlaying());

		// Footsteps follow the surface under the player, and a collision sound follows its object.
		SoundScan.soundType = InteractionSoundType.Organic;
		player.gameObject.AddComponent<AnimationAudioEvents>().root = player.transform;
		player.GetComponent<AnimationAudioEvents>().FootStep();
		Assert.Contains(Pool.GetSpawnedObjects(), s => s.name == "Audio_SoundFx_Robot_FootStep_Organic");
		var box = Scenes.Block(new Vector2(-3, 0), new Vector2(-2, 1));
		box.AddComponent<AudioTest>().playOnCollision = AudioInterface.Menu_Select;
		box.AddComponent<Rigidbody2D>().isKinematic = true;
		box.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
		World.RunUntil(() => Pool.GetSpawnedObjects().Any(s => s.name == "Audio_SoundFx_UI_Menu_Select" && s.transform.parent == box.transform), 1);
	}

	[Fact]
	public void SoundscapesCrossfadeStopAndWaitOutsidePlay() { World.Run(Soundscapes); }
	static void Soundscapes()
	{
		LoadLevel();
		AudioBridge.PlaySoundScape(new SoundscapeKeyValue { primary = AudioSoundscape.Ambience_01, fadePrimary = 1 });
		var first = Pool.GetSpawnedObjects().Cast<AudioSpawn>().Single(s => s.name == "Audio_SoundScapes_Ambience_01");
		EngineHost.Run(1.1f);
		Assert.Equal(1f, first.GetVolume());

		// The next zone's soundscape fades in while the first fades out and goes back to the pool.
		AudioBridge.PlaySoundScape(new SoundscapeKeyValue { primary = AudioSoundscape.Ambience_02, fadePrimary = 1 });
		var second = Pool.GetSpawnedObjects().Cast<AudioSpawn>().Single(s => s.name == "Audio_SoundScapes_Ambience_02");
		EngineHost.Run(0.5f);
		Assert.True(first.isFadingOut || first.GetVolume() < 1f);
		Assert.InRange(second.GetVolume(), 0.2f, 0.8f);
		EngineHost.Run(0.7f);
		Assert.False(first.IsActive);

		// None stops it.
		AudioBridge.PlaySoundScape(new SoundscapeKeyValue { primary = AudioSoundscape.None });
		EngineHost.Run(1.2f);
		Assert.False(second.IsActive);

		// With a main menu, soundscapes wait for play.
		Globals.HasMainMenu = true;
		EngineHost.LoadScene(Scenes.MainMenu);
		EngineHost.Run(0.5f);
		AudioBridge.PlaySoundScape(new SoundscapeKeyValue { primary = AudioSoundscape.Ambience_01 });
		Assert.DoesNotContain(Pool.GetSpawnedObjects(), s => s.name == "Audio_SoundScapes_Ambience_01");
	}

	[Fact]
	public void AudioTriggerPlaysAfterItsDelayAndFadesOnReset() { World.Run(Trigger); }
	static void Trigger()
	{
		var player = LoadLevel();
		World.Build(() => {
			var trigger = new GameObject("AudioTrigger").AddComponent<AudioTrigger>();
			trigger.transform.position = new Vector3(3, 0, 0);
			var area = trigger.gameObject.AddComponent<BoxCollider2D>();
			area.isTrigger = true;
			area.size = new Vector2(1, 4);
			trigger.allObjects = true;
			trigger.audioPuzzle = AudioPuzzle.RockBeetle_Tentacle;
			trigger.delay = 0.5f;
		});
		EngineHost.Run(1f);

		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.transform.position.x > 2.5f, 3);
		Input.Release(KeyCode.RightArrow);
		Assert.DoesNotContain(Pool.GetSpawnedObjects(), s => s.name == "Audio_SoundFx_Puzzle_RockBeetle_Tentacle");
		World.RunUntil(() => Pool.GetSpawnedObjects().Any(s => s.name == "Audio_SoundFx_Puzzle_RockBeetle_Tentacle"), 0.6f);
		var sound = (AudioSpawn)Pool.GetSpawnedObjects().Single(s => s.name == "Audio_SoundFx_Puzzle_RockBeetle_Tentacle");

		ResetManager.Instance.ResetAll();
		Assert.True(sound.isFadingOut);
		EngineHost.Run(0.3f);
		Assert.False(sound.IsActive);
	}

	[Fact]
	public void AudioLogPlaysWithItsSubtitlesAndTheTapeComesBackAtNewGame() { World.Run(AudioLog); }
	static void AudioLog()
	{
		Boot();
		Key(KeyCode.Return);
		WaitForPlay();
		AudioLogTrigger tape = null;
		World.Build(() => tape = Scenes.AudioLogTape(Player.transform.position + new Vector3(3, 0, 0), AudioLogs.Log_05));
		EngineHost.Run(0.2f);
		Assert.True(tape.renderer_tape.enabled);
		Assert.Contains(Pool.GetSpawnedObjects(), s => s.name == "Audio_SoundFx_Environment_AudioLogTrigger");

		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => !tape.renderer_tape.enabled, 3);
		Input.Release(KeyCode.RightArrow);
		var logs = AudioLogManager.Instance;
		Assert.Contains(Pool.GetSpawnedObjects(), s => s.name == "Audio_SoundFx_Puzzle_Puzzle_AudioLogGetOne");
		Assert.True(logs.canvas_AudioLog.activeSelf);
		Assert.Equal("LOG  5", logs.audioLogName.text);
		Assert.Equal(AudioControlU5.Instance.snapShot_AudioLog, AudioControlU5.Instance.audioMixer.currentSnapshot);

		// The cues follow the clip's time, and the panel closes a quarter second before its end.
		EngineHost.Run(7f);
		Assert.StartsWith("Hopefully the things", logs.audioLogText.text);
		World.RunUntil(() => !logs.canvas_AudioLog.activeSelf, 80);
		Assert.Equal("Hopefully it can’t swim.", logs.audioLogText.text);
		Assert.Equal(AudioControlU5.Instance.snapShot_Game, AudioControlU5.Instance.audioMixer.currentSnapshot);

		// A log started while another plays fades the other out; a new game stops the one playing.
		logs.PlayAudioLog(AudioLogs.Log_01);
		var first = (AudioSpawn)Pool.GetSpawnedObjects().Single(s => s.name.EndsWith("Log_01"));
		logs.PlayAudioLog(AudioLogs.Log_02);
		Assert.True(first.isFadingOut);
		var second = (AudioSpawn)Pool.GetSpawnedObjects().Single(s => s.name.EndsWith("Log_02"));
		logs.NewGame();
		Assert.True(second.isFadingOut);
		Assert.Equal(AudioControlU5.Instance.snapShot_Game, AudioControlU5.Instance.audioMixer.currentSnapshot);
		Assert.True(tape.renderer_tape.enabled);
	}
}
