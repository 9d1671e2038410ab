using System;
using System.Collections.Generic;
using Synobex;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Zone keys, the cameras and the cutscenes, each in a level built by the start's builder.
/// </summary>
public class ZoneCameraTests
{
	static EntityPlayer LoadLevel()
	{
		EngineHost.LoadScene(LevelName.Act1_Chapter1.ToString());
		var player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
		EngineHost.Frame();
		return player;
	}

	static void Near(Color expected, Color actual)
	{
		Assert.True(Mathf.Abs(expected.r - actual.r) < .01f && Mathf.Abs(expected.g - actual.g) < .01f
			&& Mathf.Abs(expected.b - actual.b) < .01f, "expected " + expected + ", got " + actual);
	}

	/// <summary>An object that wakes when set active, once its fields are set, as a scene's objects do.</summary>
	static GameObject Inactive(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static Color AmbientOfZone(int zone)
	{
		return GameObject.Find("Zone_" + zone).GetComponentInChildren<AmbientKey>().ambientColor;
	}

	[Fact]
	public void ZoneKeysBlendSnapAndSwitchTheSoundscape() { World.Run(Zones); }
	static void Zones()
	{
		var player = LoadLevel();
		var ambient = Object.FindObjectOfType<AmbientKeyDetector>().materialsAmbientColor[0];
		var sky = Object.FindObjectOfType<SkyKeyDetector>().materialSky;
		var fog1 = GameObject.Find("Zone_1").GetComponentInChildren<FogKey>();
		var fog2 = GameObject.Find("Zone_2").GetComponentInChildren<FogKey>();
		float cameraZ = GoRegistry.Find(RegisterUniqueTag.GameCamera).transform.position.z;

		// The first zone's keys apply at once.
		Near(AmbientOfZone(1), ambient.color);
		Near(GameObject.Find("Zone_1").GetComponentInChildren<SkyKey>().colorTop, sky.GetColor("_Color"));
		Near(GameObject.Find("Zone_1").GetComponentInChildren<SkyKey>().colorBottom, sky.GetColor("_Color2"));
		Near(fog1.fogColor, RenderSettings.fogColor);
		Assert.Equal(fog1.nearFog - cameraZ, RenderSettings.fogStartDistance, 3);
		Assert.Equal(fog1.farFog - cameraZ, RenderSettings.fogEndDistance, 3);
		Assert.Equal(AudioSoundscape.Ambience_01, AudioBridge.primaryPlaying);

		// Into the second zone (past x 5): its soundscape at once, its looks blended over a second.
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.chest.position.x > 5, 3);
		Input.Release(KeyCode.RightArrow);
		EngineHost.Frame();
		Assert.Equal(AudioSoundscape.Ambience_02, AudioBridge.primaryPlaying);
		EngineHost.Run(.5f);
		Near(Color.Lerp(AmbientOfZone(1), AmbientOfZone(2), .5f), ambient.color);
		Assert.InRange(RenderSettings.fogEndDistance, fog1.farFog - cameraZ + 1, fog2.farFog - cameraZ - 1);
		EngineHost.Run(.6f);
		Near(AmbientOfZone(2), ambient.color);
		Near(fog2.fogColor, RenderSettings.fogColor);
		Assert.Equal(fog2.farFog - cameraZ, RenderSettings.fogEndDistance, 3);

		// Outside every zone the default applies where the detector has one: white, no soundscape.
		// The sky and fog keep the last zone's.
		player.transform.position = new Vector3(-8, 0, 0);
		EngineHost.Run(1.1f);
		Near(Color.white, ambient.color);
		Assert.Equal(AudioSoundscape.None, AudioBridge.primaryPlaying);
		Near(fog2.fogColor, RenderSettings.fogColor);

		// A teleport to the third checkpoint snaps to the highest-priority key there.
		var inner = new GameObject("Inner");
		inner.transform.position = new Vector3(2 * Scenes.CheckPointSpacing, 0, 0);
		var key = Scenes.ZoneKey<AmbientKey>(inner);
		key.priority = 1;
		key.ambientColor = Color.red;
		player.RegisterSpawnPoint(CheckPointManager.Instance.GetCheckPoint(Act.Act1, Chapter.Chapter1, Zone._3), true);
		EngineHost.Frame();
		Near(Color.red, ambient.color);
		Assert.Equal(AudioSoundscape.Ambience_01, AudioBridge.primaryPlaying);
	}

	[Fact]
	public void CameraFollowsShakesAndLetsGoInAFreeFall() { World.Run(Cameras); }
	static void Cameras()
	{
		var player = LoadLevel();
		var follow = GoRegistry.Find(RegisterUniqueTag.GameCamera).GetComponent<SmoothCamera2DXtremeLiteRad>();
		var camera = follow.GetComponent<Camera>();
		// The job's objects: a billboard, a backdrop camera moved by the player and sized backdrop, a camera moved by the mouse.
		var billboard = new GameObject("Billboard").AddComponent<CameraBillboard>();
		billboard.myCamera = camera;
		var backdropCamera = Inactive("BackdropCamera").AddComponent<Camera>();
		backdropCamera.orthographic = true;
		backdropCamera.transform.position = new Vector3(0, 0, -50);
		var withPlayer = backdropCamera.gameObject.AddComponent<MoveCameraWithObject>();
		withPlayer.myCamera = backdropCamera;
		withPlayer.followMe = player.transform;
		var backdrop = new GameObject("Backdrop").AddComponent<AutoSizeToScreen>();
		backdrop.myCamera = backdropCamera;
		var mouseCamera = Inactive("MouseCamera").AddComponent<Camera>();
		mouseCamera.gameObject.AddComponent<MouseMoveCamera>().myCamera = mouseCamera;
		backdropCamera.gameObject.SetActive(true);
		mouseCamera.gameObject.SetActive(true);
		camera.transform.rotation = Quaternion.Euler(10, 20, 0);
		Input.mousePosition = new Vector3(1920, 0, 0);

		// Running right, the camera trails the chest; stopped, it settles above it, at its own depth.
		Input.Press(KeyCode.RightArrow);
		EngineHost.Run(1);
		Assert.InRange(follow.transform.position.x, 0.5f, player.chest.position.x - .3f);
		Input.Release(KeyCode.RightArrow);
		EngineHost.Run(1.5f);
		Assert.Equal(player.chest.position.x, follow.transform.position.x, 1);
		Assert.Equal(player.chest.position.y + 1.5f, follow.transform.position.y, 1);
		Assert.Equal(-10f, follow.transform.position.z);

		Assert.Equal(camera.transform.forward, billboard.transform.forward);
		Assert.Equal(new Vector3(.5f, 0, -50), backdropCamera.transform.position);
		Assert.Equal(10.1f, backdrop.transform.localScale.y, 3);
		Assert.Equal(10.1f * 16 / 9 * 1.01f, backdrop.transform.localScale.x, 2);
		Assert.Equal(new Vector3(.5f, -9 / 32f, 0), mouseCamera.transform.position);
		var sky = Object.FindObjectOfType<AutoSizeToScreen_Perspective>().transform;
		Assert.Equal(camera.transform.position + camera.transform.forward * 400.3f, sky.position);
		Assert.Equal(Mathf.Tan(30 * Mathf.Deg2Rad) * 400.3f * 2 * 1.02f, sky.localScale.y, 2);

		// A small shake goes on until stopped; a large one stops by itself after half a second.
		var shake = follow.cameraShake.transform;
		follow.cameraShake.Small();
		EngineHost.Run(.5f);
		Assert.InRange(Mathf.Abs(shake.localPosition.x), .01f, .013f);
		Assert.InRange(Mathf.Abs(shake.localPosition.y), .01f, .013f);
		follow.cameraShake.Stop();
		Assert.Equal(Vector3.zero, shake.localPosition);
		follow.cameraShake.Large();
		EngineHost.Run(.2f);
		Assert.InRange(Mathf.Abs(shake.localPosition.x), .02f, .035f);
		EngineHost.Run(.4f);
		Assert.Equal(Vector3.zero, shake.localPosition);

		// Running into a free fall, the camera lets go where it is; after the respawn at the first
		// checkpoint it follows again.
		var fall = new GameObject("FreeFall").AddComponent<Trigger_HurtPlayer>();
		fall.hurtType = HurtType.FreeFall;
		fall.transform.position = player.transform.position + new Vector3(4, 1, 0);
		fall.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		Input.Press(KeyCode.RightArrow);
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.GameOver_FreeFall, 3);
		Input.Release(KeyCode.RightArrow);
		var lettingGo = follow.transform.position;
		Assert.True(player.chest.position.x - lettingGo.x > .3f);
		EngineHost.Run(.5f);
		Assert.Equal(lettingGo, follow.transform.position);
		World.RunUntil(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 3);
		EngineHost.Run(1.5f);
		Assert.Equal(0f, player.transform.position.x, 2);
		Assert.Equal(player.chest.position.x, follow.transform.position.x, 1);
	}

	static void Tap(KeyCode key)
	{
		Input.Press(key);
		EngineHost.Frame();
		Input.Release(key);
		EngineHost.Run(.5f);
	}

	/// <summary>From the main menu into play with New Game (only the first checkpoint reached: no save).</summary>
	static EntityPlayer PlayFromMainMenu()
	{
		World.RunUntil(() => MenuManager.Instance != null && MenuManager.Instance.currentNavigation == CurrentNavigation.MainMenu, 5);
		Tap(KeyCode.Return);
		var player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
		World.RunUntil(() => Globals.CanOpenGameMenu && player.GetCurrentStateEnum() == AIStateType_Player.Idle, 5);
		return player;
	}

	[Fact]
	public void CutscenesRunToTheirEnds() { World.Run(Cutscenes); }
	static void Cutscenes()
	{
		EngineHost.LoadScene(Scenes.MainMenu);
		var player = PlayFromMainMenu();
		var ui = UI_Manager.Instance;
		var shake = GoRegistry.Find(RegisterUniqueTag.GameCamera).GetComponent<SmoothCamera2DXtremeLiteRad>().cameraShake;
		var sounds = new HashSet<string>();
		// Runs until the condition holds, noting the sounds playing (by the last word of their names).
		Action<Func<bool>, float> until = (condition, seconds) => World.RunUntil(() => {
			foreach (var spawn in Object.FindObjectsOfType<AudioSpawn>()) sounds.Add(spawn.name.Substring(spawn.name.LastIndexOf('_') + 1));
			return condition();
		}, seconds);

		// The pod crash: the menu locked, the camera shaken until the explosion, its sounds, then Idle.
		player.ChangeState(AIStateType_Player.Animatic_PodCrash);
		float start = Time.time;
		Assert.False(Globals.CanOpenGameMenu);
		Assert.True(shake.isShaking);
		until(() => !shake.isShaking, 3);
		Assert.InRange(Time.time - start, 2, 2.1f);
		until(() => player.GetCurrentStateEnum() == AIStateType_Player.Idle, 6);
		Assert.InRange(Time.time - start, 7.2f, 7.3f);
		Assert.Superset(new HashSet<string> { "Robots", "Explosion", "Metal", "Curious", "NotAfraid" }, sounds);
		Assert.True(Globals.CanOpenGameMenu);

		// To be continued: black and the card at 5 s, then the main menu at 9 s, the player set
		// aside and the screens gone.
		player.ChangeState(AIStateType_Player.Animatic_ToBeContinued);
		start = Time.time;
		World.RunUntil(() => ui.toBeContinued.activeSelf, 6);
		Assert.InRange(Time.time - start, 5, 5.1f);
		Assert.True(ui.blackBackground.activeSelf);
		World.RunUntil(() => MenuManager.Instance.currentNavigation == CurrentNavigation.MainMenu, 5);
		Assert.InRange(Time.time - start, 9, 9.1f);
		Assert.Equal(AIStateType_Player.Empty, player.GetCurrentStateEnum());
		Assert.False(ui.toBeContinued.activeSelf);
		Assert.False(ui.blackBackground.activeSelf);

		// The end: drawn to the reactor's centre, the video, then the credit roll to the main menu,
		// with the stat and the achievement recorded.
		player = PlayFromMainMenu();
		var reactor = new GameObject("ReactorCenter");
		reactor.transform.position = player.chest.position + new Vector3(3, 2, 0);
		var video = new GameObject("VideoPlayerManager");
		var videoPlayer = video.AddComponent<UnityEngine.Video.VideoPlayer>();
		video.AddComponent<VideoPlayerManager>();
		player.ChangeState(AIStateType_Player.Animatic_EndGame, reactor);
		Assert.True(World.Logged("Stat STAT_FINISHGAME = 1"));
		World.RunUntil(() => videoPlayer.isPlaying, 30);
		// The long ending runs at ten frames a second.
		EngineHost.FrameTime = .1f;
		start = Time.time;
		var roll = ui.creditRollPlayer;
		World.RunUntil(() => roll.isPlaying, 81);
		Assert.InRange(Time.time - start, 80.5f, 80.7f);
		Assert.False(videoPlayer.isPlaying);
		Assert.True(World.Logged("Achievement unlocked: ACH_THEEND"));
		EngineHost.Run(106.5f / 2);
		Assert.Equal(-(roll.startPos + roll.endPos) / 2, roll.rectTransform.offsetMax.y, 0);
		World.RunUntil(() => MenuManager.Instance.currentNavigation == CurrentNavigation.MainMenu, 60);
		Assert.InRange(Time.time - start, 193, 193.2f);
		Assert.False(roll.canvas.activeSelf);
		Assert.Equal(AIStateType_Player.Idle, player.GetCurrentStateEnum());

		// The end from its animatic: the animatic's level streamed in and played, the end card for
		// 3 s, then the main menu.
		player = PlayFromMainMenu();
		player.ChangeState(AIStateType_Player.Animatic_EndGame_FBX, reactor);
		World.RunUntil(() => World.Logged("FOUND AnimaticManager"), 30);
		var animatic = GoRegistry.Find(RegisterUniqueTag.AnimaticManager).GetComponent<AnimaticManager>().animatic;
		World.RunUntil(() => animatic.isPlaying, 1);
		start = Time.time;
		World.RunUntil(() => ui.theEnd.activeSelf, 30);
		Assert.InRange(Time.time - start, animatic.clip.length + 1.5f, animatic.clip.length + 1.8f);
		World.RunUntil(() => MenuManager.Instance.currentNavigation == CurrentNavigation.MainMenu, 5);
		Assert.InRange(Time.time - start, animatic.clip.length + 4.5f, animatic.clip.length + 4.9f);
		Assert.False(ui.theEnd.activeSelf);
		Assert.False(animatic.isPlaying);
	}

	[Fact]
	public void EndPlaysAnAnimaticStreamedAhead() { World.Run(AnimaticStreamedAhead); }
	static void AnimaticStreamedAhead()
	{
		EngineHost.LoadScene(Scenes.MainMenu);
		var player = PlayFromMainMenu();
		// The animatic's level streamed in before the end, as a level-load trigger does.
		LevelManager.StreamLevel(LevelName.CE3_Animatic);
		EngineHost.Frame();
		var animatic = GoRegistry.Find(RegisterUniqueTag.AnimaticManager).GetComponent<AnimaticManager>().animatic;
		var reactor = new GameObject("ReactorCenter");
		reactor.transform.position = player.chest.position + new Vector3(3, 2, 0);
		player.ChangeState(AIStateType_Player.Animatic_EndGame_FBX, reactor);
		World.RunUntil(() => animatic.isPlaying, 30);
		World.RunUntil(() => MenuManager.Instance.currentNavigation == CurrentNavigation.MainMenu, 30);
		Assert.False(animatic.isPlaying);
	}
}
