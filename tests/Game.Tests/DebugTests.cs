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

	static bool Muted { get { return AudioBridge.PlayFx(AudioRobot.Shunk_Small).audioSource.mute; } }

	[Fact]
	public void DebugSettingsApplyInTheEditorAndResetInABuild()
	{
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
}
