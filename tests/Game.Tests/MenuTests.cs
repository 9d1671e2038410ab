using System.IO;
using System.Linq;
using Synobex;
using UnityEngine;
using Xunit;
using static Front;

/// <summary>
/// The front end's jobs, each from the start: the splash, then the main menu scene, driven by keys.
/// </summary>
public class MenuTests
{
	static bool Selected(MyButton button)
	{
		return button.GetComponent<UnityEngine.UI.Image>().sprite == button.selectedSprite;
	}

	/// <summary>A saved game at that checkpoint, written as the game writes it.</summary>
	static void SavedAt(Act act, Chapter chapter, Zone zone)
	{
		SaveManager.Instance.SetCurrenCheckPoint(new CheckPointId(act, chapter, zone));
		SaveManager.Instance.Save();
	}

	static float CheckPointX(LevelName level, Zone zone)
	{
		return Object.FindObjectsOfType<CheckPoint>().First(c => c.zone == zone && c.transform.parent.name == level.ToString()).transform.position.x;
	}

	[Fact]
	public void MainMenuMovesTheSelectionAndRunsTheButtonActionAfterADelay() { World.Run(MainMenu); }
	static void MainMenu()
	{
		Boot();
		Assert.True(Menu.canvas_MainMenu_NoSaveGame.activeSelf);
		Assert.False(Menu.canvas_MainMenu_WithSaveGame.activeSelf);
		Assert.True(Selected(Menu.button_NewGame_NoSave));
		var music = Object.FindObjectsOfType<AudioSpawn>().Single(s => s.name == "Audio_Music_MainMenu");
		Assert.True(music.IsPlaying());

		// Down moves the selection with its sound (wrapping), Up moves it back.
		EngineHost.Hold(KeyCode.DownArrow, 0.1f);
		Assert.Contains(AudioControlU5.Instance.audioPool.GetSpawnedObjects(), s => s.name == "Audio_SoundFx_UI_MainMenu_Select");
		EngineHost.Run(0.5f);
		Assert.True(Selected(Menu.button_Settings_NoSave));
		Assert.False(Selected(Menu.button_NewGame_NoSave));
		Key(KeyCode.UpArrow, 2);
		Assert.True(Selected(Menu.button_Exit_NoSave));
		Key(KeyCode.DownArrow, 2);

		// Select runs the button's action a quarter of a second later.
		EngineHost.Hold(KeyCode.Return, 0.1f);
		Assert.Equal(CurrentNavigation.WaitingForAnimation, Menu.currentNavigation);
		Assert.Equal(MenuStatesType.MainMenu, State);
		EngineHost.Run(0.2f);
		Assert.Equal(MenuStatesType.Settings, State);
	}

	[Fact]
	public void NewGameAsksFirstWithASaveThenPlaysFromTheFirstCheckpoint() { World.Run(NewGame); }
	static void NewGame()
	{
		SavedAt(Act._1, Chapter._2, Zone._3);
		Boot();
		Assert.True(Menu.canvas_MainMenu_WithSaveGame.activeSelf);

		// Cancel is selected first and backs out.
		Key(KeyCode.Return);
		Assert.Equal(MenuStatesType.ConfirmNewGame, State);
		Assert.True(Selected(Menu.button_NewGameCancel));
		Key(KeyCode.Return);
		Assert.Equal(MenuStatesType.MainMenu, State);

		// Confirmed, the save starts over and play starts at the first checkpoint.
		Key(KeyCode.Return);
		Key(KeyCode.RightArrow);
		Key(KeyCode.Return);
		Assert.Equal(MenuStatesType.Loading, State);
		Assert.True(Menu.canvas_Loading.activeSelf);
		Assert.Equal(Chapter._1, SaveManager.Instance.currentChapter);
		WaitForPlay();
		Assert.True(World.Logged("Stat STAT_NEWGAME = 1"));
		Assert.False(Menu.canvas_Loading.activeSelf);
		Assert.Equal(CheckPointX(LevelName.Act1_Chapter1, Zone._1), Player.transform.position.x, 1);
		Assert.True(GoRegistry.Find(RegisterUniqueTag.GameCamera).activeSelf);
		EngineHost.Run(2.5f);
		Assert.DoesNotContain(Object.FindObjectsOfType<AudioSpawn>(), s => s.name == "Audio_Music_MainMenu" && s.IsPlaying());
		// The first zone's soundscape plays once play starts.
		Assert.Contains(Object.FindObjectsOfType<AudioSpawn>(), s => s.name == "Audio_SoundScapes_Ambience_01" && s.IsPlaying());
	}

	[Fact]
	public void ContinuePlaysFromTheSavedCheckpointOfTheLastRun()
	{
		var prefs = World.NewPrefsFile();
		World.Run(FirstRun, prefs);
		World.Run(SecondRun, prefs);
	}
	static void FirstRun()
	{
		Boot();
		Key(KeyCode.Return);
		WaitForPlay();
		// Walk over the second checkpoint, pause (which saves), go to the main menu and exit.
		EngineHost.Hold(KeyCode.RightArrow, 3);
		Assert.Equal(Zone._2, SaveManager.Instance.currentZone);
		Key(KeyCode.Escape);
		Assert.Equal(MenuStatesType.GameMenu, State);
		Key(KeyCode.DownArrow, 2);
		Key(KeyCode.Return);
		Assert.Equal(MenuStatesType.MainMenu, State);
		Assert.False(GoRegistry.Find(RegisterUniqueTag.GameCamera).activeSelf);
		// With a save: New Game, Continue, Replay, Select Checkpoint, Settings, Exit.
		Key(KeyCode.UpArrow);
		Key(KeyCode.Return);
		Assert.True(EngineHost.QuitRequested);
		EngineHost.Quit();
	}
	static void SecondRun()
	{
		Boot();
		Assert.True(Menu.canvas_MainMenu_WithSaveGame.activeSelf);
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);
		WaitForPlay();
		Assert.Equal(CheckPointX(LevelName.Act1_Chapter1, Zone._2), Player.transform.position.x, 1);
	}

	[Fact]
	public void ReplayGridDisablesMomentsPastTheSaveAndPlaysAPickedOne() { World.Run(Replay); }
	static void Replay()
	{
		SavedAt(Act._1, Chapter._1, Zone._6);
		Boot();
		Key(KeyCode.DownArrow, 2);
		Key(KeyCode.Return);
		Assert.Equal(MenuStatesType.Replay, State);
		var grid = Menu.layoutReplay;
		Assert.Equal(40, grid.buttons_checkpoints.Length);
		Assert.Equal("Replay_Thumb_1", grid.buttons_checkpoints[0].imageField.sprite.name);
		Assert.False(grid.buttons_checkpoints[2].IsDisabled);
		Assert.True(grid.buttons_checkpoints[3].IsDisabled);

		// Past the save the preview is filtered and the moment can't be picked.
		Key(KeyCode.RightArrow, 3);
		Assert.True(grid.largePreviewFilter.gameObject.activeSelf);
		Key(KeyCode.Return);
		Assert.Equal(MenuStatesType.Replay, State);
		Key(KeyCode.LeftArrow);
		Assert.False(grid.largePreviewFilter.gameObject.activeSelf);
		Key(KeyCode.Return);
		WaitForPlay();
		Assert.Equal(Zone._6, SaveManager.Instance.currentZone);
		Assert.Equal(CheckPointX(LevelName.Act1_Chapter1, Zone._6), Player.transform.position.x, 1);
	}

	[Fact]
	public void SelectCheckpointGridPlaysFromThePickedCheckpoint() { World.Run(SelectCheckpoint); }
	static void SelectCheckpoint()
	{
		SavedAt(Act._1, Chapter._1, Zone._2);
		Boot();
		Key(KeyCode.DownArrow, 3);
		Key(KeyCode.Return);
		Assert.Equal(MenuStatesType.SelectCheckpoint, State);
		var grid = Menu.layoutSelectCheckpoint;
		Assert.Equal(136, grid.buttons_checkpoints.Length);
		Assert.Equal("_1 / _1 / _1", grid.text_Checkpoint_Info.text);
		// 22 to a row: down one row and right one is the 24th checkpoint, the first of chapter 4
		// (chapters 1 to 3 have 13, 6 and 4).
		Key(KeyCode.DownArrow);
		Key(KeyCode.RightArrow);
		Assert.Equal("_1 / _4 / _1", grid.text_Checkpoint_Info.text);
		Key(KeyCode.Return);
		WaitForPlay();
		Assert.Equal(CheckPointX(LevelName.Act1_Chapter4, Zone._1), Player.transform.position.x, 1);
	}

	[Fact]
	public void SettingsApplyAndHoldAtTheNextStart()
	{
		var prefs = World.NewPrefsFile();
		World.Run(ChangeSettings, prefs);
		World.Run(SettingsKept, prefs);
	}
	static void ChangeSettings()
	{
		Boot();
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);
		Assert.Equal(MenuStatesType.Settings, State);
		// Autoplay off, resolution one step down, full screen off, vsync on, then Apply.
		Key(KeyCode.Return);
		Assert.True(Menu.button_CheckBox_Autoplay.IsDisabled);
		Assert.True(Globals.AUDIOLOG_AUTOPLAY);
		Key(KeyCode.DownArrow, 2);
		Key(KeyCode.LeftArrow);
		Assert.Equal("1600 x 900", Menu.text_settings_resolution.text);
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);
		Assert.False(Globals.AUDIOLOG_AUTOPLAY);
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal(1600, Screen.width);
		Assert.False(Screen.fullScreen);
		Key(KeyCode.Escape);
		Assert.Equal(MenuStatesType.MainMenu, State);
		EngineHost.Quit();
	}
	static void SettingsKept()
	{
		Boot();
		Assert.False(Globals.AUDIOLOG_AUTOPLAY);
		Assert.True(Globals.AUDIOLOG_SUBTITLES);
		Assert.Equal(1, QualitySettings.vSyncCount);
		// The resolution and full screen applied are the ones Settings shows.
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);
		Assert.Equal("1600 x 900", Menu.text_settings_resolution.text);
		Assert.True(Menu.button_CheckBox_FullScreen.IsDisabled);
	}

	[Fact]
	public void PauseMenuSavesResumesRespawnsAndReturnsToTheMainMenu() { World.Run(Pause); }
	static void Pause()
	{
		Boot();
		Key(KeyCode.Return);
		WaitForPlay();
		var prefs = System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		File.Delete(prefs);

		// Menu opens it, saving and pausing the player's input; Menu again resumes.
		Key(KeyCode.Escape);
		Assert.Equal(MenuStatesType.GameMenu, State);
		Assert.True(Menu.canvas_GameMenu.activeSelf);
		Assert.True(File.Exists(prefs));
		Assert.False(Globals.SampleUserInput);
		Key(KeyCode.Escape);
		Assert.Equal(MenuStatesType.InGame, State);
		Assert.True(Globals.SampleUserInput);

		// Respawn: the player's panic, then back at its checkpoint.
		Key(KeyCode.Escape);
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);
		Assert.Equal(MenuStatesType.InGame, State);
		Assert.Equal(AIStateType_Player.GameOver_Panic, Player.GetCurrentStateEnum());
		World.RunUntil(() => Player.GetCurrentStateEnum() == AIStateType_Player.Idle, 5);
	}

	[Fact]
	public void CreditsRollToTheirEndThenTheMainMenu() { World.Run(Credits); }
	static void Credits()
	{
		Boot();
		var roll = UI_Manager.Instance.creditRollPlayer;
		Menu.fsm.ChangeState(MenuStatesType.Credit);
		float start = Time.time;
		World.RunUntil(() => State == MenuStatesType.MainMenu, roll.duration + 1);
		Assert.InRange(Time.time - start, roll.duration, roll.duration + .1f);
		Assert.False(roll.canvas.activeSelf);
	}

	[Fact]
	public void ExitGameQuits() { World.Run(Exit); }
	static void Exit()
	{
		Boot();
		Key(KeyCode.UpArrow);
		Key(KeyCode.Return);
		Assert.True(EngineHost.QuitRequested);
	}
}

/// <summary>
/// Drives the game from the start as a user would: the splash, the main menu, keys.
/// </summary>
static class Front
{
	internal static MenuManager Menu { get { return MenuManager.Instance; } }

	internal static MenuStatesType State { get { return Menu.fsm.GetCurrentState().ID; } }

	internal static EntityPlayer Player { get { return GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>(); } }

	/// <summary>Boots as the start does and waits for the main menu.</summary>
	internal static void Boot()
	{
		EngineHost.LoadScene(Scenes.Splash);
		World.RunUntil(() => Menu != null && Menu.fsm != null && State == MenuStatesType.MainMenu && World.Logged("Main Menu loaded!"));
		EngineHost.Run(0.3f);
	}

	/// <summary>One key press, then time for the menu to act on it.</summary>
	internal static void Key(KeyCode key, int times = 1)
	{
		for (int i = 0; i < times; i++) {
			EngineHost.Hold(key, 0.1f);
			EngineHost.Run(0.5f);
		}
	}

	internal static void WaitForPlay()
	{
		World.RunUntil(() => State == MenuStatesType.InGame && Globals.CanOpenGameMenu, 15);
	}
}
