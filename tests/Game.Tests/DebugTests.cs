/*
 * Builds a GameManager with debug settings in the first level, sets the debug-build and debug-key
 * globals, and checks what takes effect. With IsEditor set, the time scale, trigger and checkpoint
 * logging and mute all apply, and M unmutes. In the second run the manager's settings come back as
 * defaults, sound stays unmuted and M changes nothing. R logs the stats reset in both runs. A
 * second test checks that a box logger marks all eight corners of its collider.
 */
using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;

/// <summary>
/// The debug settings (GameManager): applied in the editor, reset in a build.
/// </summary>
public class DebugTests
{
	static GameManager Build()
	{
		EngineHost.LoadScene(LevelName.Act1_Chapter1.ToString());
		GameManager debug = null;
		// The settings are set inside the World.Build callback, right after AddComponent, and the
		// debug globals after it; the 0.1 s run then lets them be applied.
		World.Build(() => {
			debug = new GameObject("GameManager").AddComponent<GameManager>();
			debug.timeScale = 0.5f;
			debug.logTriggerListeners = true;
			debug.logCheckPoints = true;
			debug.muteSound = true;
		});
		Globals.DEBUG_BUILD = true;
		Globals.DEBUG_KEYS = true;
		EngineHost.Run(0.1f);
		return debug;
	}

	/// <summary>
	/// Plays a fresh sound and reads its source's mute flag, so each read shows the mute state at
	/// that moment.
	/// </summary>
	static bool Muted { get { return AudioBridge.PlayFx(AudioRobot.Shunk_Small).audioSource.mute; } }

	[Fact]
	public void DebugSettingsApplyInTheEditorAndResetInABuild()
	{
		// The two cases run in this order, and each loads the scene again through Build.
		World.Run(InTheEditor);
		World.Run(InABuild);
	}
	static void InTheEditor()
	{
		EngineHost.IsEditor = true;
		Build();
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(TriggerListener.log);
		Assert.True(CheckPoint.log);
		Assert.True(Muted);
		EngineHost.Hold(KeyCode.M, 0.1f);
		Assert.False(Muted);
		EngineHost.Hold(KeyCode.R, 0.1f);
		Assert.True(World.Logged("All stats and achievements reset"));
	}
	static void InABuild()
	{
		var debug = Build();
		Assert.Equal(1f, debug.timeScale);
		Assert.False(debug.muteSound);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(TriggerListener.log);
		Assert.False(Muted);
		EngineHost.Hold(KeyCode.M, 0.1f);
		Assert.False(Muted);
		EngineHost.Hold(KeyCode.R, 0.1f);
		Assert.True(World.Logged("All stats and achievements reset"));
	}

	[Fact]
	public void BoxLoggerMarksTheCornersOfItsCollider() { World.Run(BoxCorners); }
	static void BoxCorners()
	{
		EngineHost.LoadScene(LevelName.Act1_Chapter1.ToString());
		var box = new GameObject("Box").AddComponent<BoxCollider>();
		box.transform.position = new Vector3(1, 2, 0);
		box.size = new Vector3(2, 4, 6);
		new GameObject("Logger").AddComponent<BoxColliderVerticesLogger>().boxCollider = box;
		EngineHost.Frame();
		// A marker on each of the eight corners, half the size out from the centre.
		var corners = Object.FindObjectsOfType<Transform>().Where(t => t.name == "Sphere").Select(t => t.position).Distinct().ToArray();
		Assert.Equal(8, corners.Length);
		Assert.All(corners, c => Assert.Equal(new Vector3(1, 2, 3), new Vector3(Mathf.Abs(c.x - 1), Mathf.Abs(c.y - 2), Mathf.Abs(c.z))));
	}
}
