/*
 * Runs the menus and level loading as a singleton that persists across scene loads. Start builds a
 * state machine of menu states, hides the canvases, sets the build type's global flags and enters
 * MainMenu. Each frame, Update runs any pending level-init step and samples input. It then does
 * one of three things, in priority order: it waits out a delayed button action, it polls level
 * loading, or it lets the state machine update. Loading a checkpoint fills levelLoadQueue, which
 * LoadNextLevel and CheckIfLevelLoading stream one level at a time before GameStart enters InGame.
 */
using Synobex;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Counts singleton registrations; because it is static it outlives scene loads, so only the
    /// first MenuManager registered becomes Instance.
    /// </summary>
    private static int initCount;

    public AutoLayout_Buttons_Replay layoutReplay;
    public AutoLayout_Buttons_AllCheckpoints layoutSelectCheckpoint;

    public GameObject mainMenuVisual;

    public GameObject group_PressStart;
    public GameObject group_LogoPote_PressStart;
    public GameObject group_BalckShade_Group;

    public GameObject canvas_BuildVersion;
    public GameObject canvas_MainMenu_WithSaveGame;
    public GameObject canvas_MainMenu_NoSaveGame;
    public GameObject canvas_MainMenu_PAX;
    public GameObject canvas_MainMenu_NVIDIA;
    public GameObject canvas_GameMenu;
    public GameObject canvas_Loading;
    public GameObject canvas_SelectCheckpoint;
    public GameObject canvas_Replay;
    public GameObject canvas_Settings;
    public GameObject canvas_PressStart;
    public GameObject canvas_ConfirmNewGame;

    public MyButton pressStartButton;

    public MyButton button_NewGame;
    public MyButton button_Continue;
    public MyButton button_Replay;
    public MyButton button_Settings;
    public MyButton button_Exit;

    public MyButton button_SelectChapter;

    public MyButton button_NewGame_NoSave;
    public MyButton button_Settings_NoSave;
    public MyButton button_Exit_NoSave;

    public MyButton button_settings_autoplay;
    public MyButton button_settings_subtitles;
    public MyButton button_settings_resolution;
    public MyButton button_settings_fullscreen;
    public MyButton button_settings_vsync;
    public MyButton button_settings_apply;

    public Text text_settings_resolution;

    public MyButton button_CheckBox_Autoplay;
    public MyButton button_CheckBox_Subtitles;
    public MyButton button_CheckBox_FullScreen;
    public MyButton button_CheckBox_VSync;
    public MyButton button_ArrowLeft;
    public MyButton button_ArrowRight;

    public MyButton button_demo_Level1;
    public MyButton button_demo_Level2;
    public MyButton button_demo_Level3;

    public MyButton button_PressAnyButton;

    public MyButton button_ResumeGame;
    public MyButton button_MainMenu;

    public MyButton button_Respawn;
    public MyButton button_AudioLogs;

    public MyButton button_NewGameConfirm;
    public MyButton button_NewGameCancel;

    public AutoLayout_Buttons_AllCheckpoints layoutCheckpoints;

    public TrackTarget_AudioSource audioSourceTracking;

    /// <summary>
    /// Set per build type in Start; when false, LoadCurrentCheckPoint never queues a neighbouring
    /// level for the Stream or OnlySelected load types.
    /// </summary>
    bool loadSecondaryLevels;

    /// <summary>
    /// True when nothing needs streaming; CheckIfLevelLoading then only waits out the one-second
    /// minimum before treating loading as finished.
    /// </summary>
    bool waitingForFakeLoadDelay;

    /// <summary>
    /// These samplers are refreshed once per frame at the top of Update, before any delayed action
    /// or state update, so state code running later in the frame reads this frame's input.
    /// </summary>
    internal InputSampler_Action4 sampler_Y;
    internal InputSampler_Menu sampler_Menu;
    internal InputSampler_Cancel sampler_Cancel;
    internal InputSampler_Select sampler_Select;
    internal InputSampler_Up sampler_Up;
    internal InputSampler_Down sampler_Down;
    internal InputSampler_Left sampler_Left;
    internal InputSampler_Right sampler_Right;
    internal InputSampler_AnyKey sampler_AnyKey;

    internal bool usePressStart;

    internal CurrentNavigation currentNavigation;
    /// <summary>
    /// Levels still to stream, in order: the checkpoint's own level first, then any extra levels
    /// that LoadCurrentCheckPoint chose.
    /// </summary>
    private Queue<LevelName> levelLoadQueue = new Queue<LevelName>();

    internal CurrentNavigation firstMenu;

    /// <summary>
    /// Read once in Start to set the global flags and register demo levels.
    /// </summary>
    public BuildType buildType = BuildType.FINAL_RELEASE;

    internal FsmEntity<MenuStatesType> fsm;
    internal static MenuManager Instance = null;

    /// <summary>
    /// A second MenuManager logs a warning and leaves Instance pointing at the first; initCount is
    /// never decremented here.
    /// </summary>
    private void SetInstance()
    {
        if (initCount > 0)
        {
            Logger.Warning("Registering MainMenu Singleton");
            return;
        }
        initCount++;
        Instance = this;
    }

    /// <summary>
    /// Each state receives this manager. emptyState is set to Start here, while the initial state
    /// is chosen separately in Start according to the build type.
    /// </summary>
    private void InitStates()
    {
        fsm = new FsmEntity<MenuStatesType>();
        fsm.AddState(new MenuState_Start(this));
        fsm.AddState(new MenuState_MainMenu(this));
        fsm.AddState(new MenuState_Replay(this));
        fsm.AddState(new MenuState_SelectCheckpoint(this));
        fsm.AddState(new MenuState_Settings(this));
        fsm.AddState(new MenuState_InGame(this));
        fsm.AddState(new MenuState_Credits(this));
        fsm.AddState(new MenuState_BackPack(this));
        fsm.AddState(new MenuState_GameMenu(this));
        fsm.AddState(new MenuState_Loading(this));
        fsm.AddState(new MenuState_Confirm_NewGame(this));
        fsm.emptyState = MenuStatesType.Start;
    }

    private void Start()
    {
        // InitStates must run before the build-type switch below, which calls fsm.SetInitialState.
        InitStates();
        currentNavigation = CurrentNavigation.None;

        SetInstance();
        // Keeps this object, with its load queue and state machine, alive when scenes load.
        DontDestroyOnLoad(this);

        Globals.HasMainMenu = true;

        SaveManager.Instance.LoadPlayerProgression();

        delayUpdate = false;
        waitingForFakeLoadDelay = false;

        Cursor.visible = false;

        sampler_Y = new InputSampler_Action4();
        sampler_Menu = new InputSampler_Menu();
        sampler_Cancel = new InputSampler_Cancel();
        sampler_Select = new InputSampler_Select();
        sampler_Up = new InputSampler_Up();
        sampler_Down = new InputSampler_Down();
        sampler_Left = new InputSampler_Left();
        sampler_Right = new InputSampler_Right();
        sampler_AnyKey = new InputSampler_AnyKey();

        group_PressStart.SetActive(false);
        group_LogoPote_PressStart.SetActive(false);
        group_BalckShade_Group.SetActive(false);

        canvas_MainMenu_NoSaveGame.SetActive(false);
        canvas_MainMenu_WithSaveGame.SetActive(false);
        canvas_MainMenu_PAX.SetActive(false);
        canvas_BuildVersion.SetActive(false);
        canvas_GameMenu.SetActive(false);
        canvas_Loading.SetActive(false);

        canvas_SelectCheckpoint.SetActive(false);
        canvas_Settings.SetActive(false);
        canvas_PressStart.SetActive(false);
        canvas_Replay.SetActive(false);

        // Each build type sets the same four global flags; the demo types also register their
        // playable levels and turn off secondary-level loading.
        switch (buildType)
        {
            case BuildType.FINAL_RELEASE:
                Globals.DEMO_BUILD = false;
                Globals.SKIP_AUDIOLOGS = false;
                Globals.SKIP_ANIMATICS = false;
                Globals.DEBUG_KEYS = false;
                loadSecondaryLevels = true;
                firstMenu = CurrentNavigation.None;
                fsm.SetInitialState(MenuStatesType.MainMenu, 1);
                break;

            case BuildType.DEMO:
                Globals.DEMO_BUILD = true;
                Globals.SKIP_AUDIOLOGS = false;
                Globals.SKIP_ANIMATICS = true;
                Globals.DEBUG_KEYS = false;
                LevelManager.AddToDemoLevel(LevelName.Level_1_A);
                LevelManager.AddToDemoLevel(LevelName.Level_1_D);
                LevelManager.AddToDemoLevel(LevelName.Level_2_C);
                loadSecondaryLevels = false;
                firstMenu = CurrentNavigation.None;
                fsm.SetInitialState(MenuStatesType.MainMenu, 1);
                break;

            case BuildType.DEMO_NVDIA:
                Globals.DEMO_BUILD = true;
                Globals.SKIP_AUDIOLOGS = false;
                Globals.SKIP_ANIMATICS = true;
                Globals.DEBUG_KEYS = false;
                LevelManager.AddToDemoLevel(LevelName.Level_1_A);
                LevelManager.AddToDemoLevel(LevelName.Level_1_B);
                LevelManager.AddToDemoLevel(LevelName.Level_1_C);
                LevelManager.AddToDemoLevel(LevelName.Level_1_D);
                loadSecondaryLevels = false;
                firstMenu = CurrentNavigation.None;
                fsm.SetInitialState(MenuStatesType.MainMenu, 1);
                break;

            // Returning here skips both SetInitialState and the menu music, so an unknown build
            // type leaves the state machine without an initial state.
            default:
                Logger.Error("No valid build target selected!");
                return;
        }

        AudioBridge.PlayMusic(AudioMusic.MainMenu, 1f);
    }

    /// <summary>
    /// Defers a button action so its press animation can play; while delayUpdate is set, Update
    /// runs only the level-init check and input sampling. Example: called at time 3.0 with the
    /// default 0.25, the action runs on the first frame after 3.25. A second call before then
    /// overwrites the pending action.
    /// </summary>
    internal void StartDelayedAction(Synobex.ButtonActions action, float delay = 0.25f)
    {
        delayedAction = action;
        delayUpdate = true;
        delayIsOver = Time.time + delay;
        currentNavigation = CurrentNavigation.WaitingForAnimation;
    }

    /// <summary>
    /// Pending action and its deadline, written by StartDelayedAction and consumed in Update.
    /// </summary>
    private ButtonActions delayedAction;
    private bool delayUpdate;
    private float delayIsOver;

    /// <summary>
    /// Runs the action stored by StartDelayedAction; an action with no case here does nothing. The
    /// checkpoint and continue actions all end in LoadCurrentCheckPoint, which queues levels and
    /// enters Loading.
    /// </summary>
    private void DoDelayedAction()
    {
        switch (delayedAction)
        {
            case ButtonActions.NewGame:
                NewGame();
                break;
            case ButtonActions.GoMenu_MainMenu:
                GoToMainMenuFromGame();
                break;
            case ButtonActions.ResumeGame:
                GoBackToGameFromMenu();
                break;
            case ButtonActions.GoMenu_SelectChapter:
                GoToSelectChapterMenu();
                break;
            case ButtonActions.GoMenu_Settings:
                GoToSettingsMenu();
                break;
            case ButtonActions.LoadCheckpoint:
                LoadCurrentChecktPointFromButtonCheckpoint();
                break;
            case ButtonActions.LoadCheckpoint_MainButton:
                Logger.Warning("DOUBLE CHECK IMPLEMENTATION!");
                LoadCurrentCheckPoint();
                break;
            case ButtonActions.ExitGame:
                QuitGame();
                break;
            case ButtonActions.Respawn:
                Respawn();
                break;
            case ButtonActions.ContinuePreviousGameSession:
                LoadCurrentCheckPoint();
                break;
            case ButtonActions.GoMenu_SelectCheckpoint:
                fsm.ChangeState(MenuStatesType.SelectCheckpoint);
                break;
            case ButtonActions.GoMainMenuFromSubMenu:
                GoToMainMenuFromMenu();
                break;
            case Synobex.ButtonActions.GoMenu_ConfirmNewGame:
                fsm.ChangeState(MenuStatesType.ConfirmNewGame);
                break;
        }
    }

    /// <summary>
    /// Compared in UpdateStates to hold back state-machine updates just after a state change.
    /// </summary>
    internal float timeEnteredNewState;

    /// <summary>
    /// The order matters. Init phase 2 and input sampling run every frame. A pending delayed action
    /// blocks everything after it, including on the frame the action fires. While loading, the
    /// state machine is not updated at all.
    /// </summary>
    private void Update()
    {
        DoLevelInitPhase2();

        UpdateInputSamplers();

        if (delayUpdate)
        {
            if (Time.time > delayIsOver)
            {
                delayUpdate = false;
                DoDelayedAction();
            }
            return;
        }

        if (currentNavigation == CurrentNavigation.Loading)
        {
            CheckIfLevelLoading();
            return;
        }

        UpdateStates();
    }

    private void UpdateInputSamplers()
    {
        sampler_Y.MyUpdate();
        sampler_Menu.MyUpdate();
        sampler_Cancel.MyUpdate();
        sampler_Select.MyUpdate();
        sampler_Up.MyUpdate();
        sampler_Down.MyUpdate();
        sampler_Left.MyUpdate();
        sampler_Right.MyUpdate();
        sampler_AnyKey.MyUpdate();
    }

    /// <summary>
    /// Skips the state machine for 0.15 s after timeEnteredNewState. Example: with a state entered
    /// at 10.00, updates resume on the first frame past 10.15.
    /// </summary>
    private void UpdateStates()
    {
        if (Time.time - timeEnteredNewState < 0.15f)
        {
            return;
        }
        fsm.Update();
    }

    private LevelName currentlyLoading;
    /// <summary>
    /// Operation for the level being streamed; its isDone flag ends the wait in
    /// CheckIfLevelLoading.
    /// </summary>
    private AsyncOperation asyncOperation;

    internal float timeStartedLoading;
    /// <summary>
    /// Set by LoadNextLevel when a level must be streamed; the stream actually starts in
    /// CheckIfLevelLoading.
    /// </summary>
    private bool delayLevelLoadLaunch;

    /// <summary>
    /// Polls the current load each frame while navigation is Loading. Both time thresholds count
    /// from timeStartedLoading, which LoadNextLevel does not reset, so for later queue entries the
    /// thresholds may already have passed.
    /// </summary>
    private void CheckIfLevelLoading()
    {
        float timeElapsed = Time.time - timeStartedLoading;

        // A stream request waits 0.05 s after the loading start; if LevelExist returns false the
        // flag stays set and the check repeats every frame.
        if (delayLevelLoadLaunch)
        {
            if (timeElapsed > 0.05f)
            {
                if (LevelManager.LevelExist(currentlyLoading))
                {
                    asyncOperation = LevelManager.StreamLevel(currentlyLoading);
                    Logger.Info("-------------- " + currentlyLoading);
                    delayLevelLoadLaunch = false;
                }
            }
            return;
        }

        // Loading never completes in under one second from timeStartedLoading, even when nothing
        // was streamed.
        if (timeElapsed < 1f)
        {
            return;
        }

        if (waitingForFakeLoadDelay)
        {
            waitingForFakeLoadDelay = false;
            OnLevelLoaded();
            return;
        }

        // A missing operation is logged and treated as finished, so the queue keeps moving.
        if (asyncOperation == null)
        {
            Logger.Error("This should not be null!");
            OnLevelLoaded();
            return;
        }

        // If the operation is still running, the method returns and polls again next frame.
        if (asyncOperation.isDone)
        {
            OnLevelLoaded();
            return;
        }
    }

    /// <summary>
    /// The stat is recorded and saved checkpoints are cleared first, so LoadCurrentCheckPoint reads
    /// the act, chapter and zone left after ResetCheckpoints.
    /// </summary>
    public void NewGame()
    {
        AchievementManager.GetInterface().SetStat_Int(Stats.STAT_NEWGAME, 1);
        SaveManager.Instance.ResetCheckpoints();
        LoadCurrentCheckPoint();
    }

    private void LoadCurrentChecktPointFromButtonCheckpoint()
    {
        LoadCurrentCheckPoint();
    }

    /// <summary>
    /// Builds levelLoadQueue for the saved act, chapter and zone, then enters Loading and arms the
    /// first stream. The main level is queued first, and only if it is not already loaded; any
    /// extra levels depend on SystemSpecs.GetLoadType.
    /// </summary>
    private void LoadCurrentCheckPoint()
    {
        levelLoadQueue.Clear();
        LevelName mainLevel = LevelManager.GetLevelName(SaveManager.Instance.currentAct, SaveManager.Instance.currentChapter);
        bool alreadyLoaded = LevelManager.IsLevelLoaded(mainLevel);
        if (alreadyLoaded == false)
        {
            levelLoadQueue.Enqueue(mainLevel);
        }

        LoadType loadType = SystemSpecs.GetLoadType();
        Logger.Info("Load type: " + loadType);
        switch (loadType)
        {
            default:
                // No secondary loading planned 
                break;
            // LoadAll queues, after the main level, every other level that is not loaded yet.
            case LoadType.LoadAll:
                List<LevelName> allLevels = new List<LevelName>(LevelManager.GetAllLevels());
                foreach (LevelName levelName in allLevels)
                {
                    if (levelName != mainLevel)
                    {
                        alreadyLoaded = LevelManager.IsLevelLoaded(levelName);
                        if (alreadyLoaded == false)
                        {
                            levelLoadQueue.Enqueue(levelName);
                        }
                    }
                }
                break;
            case LoadType.Stream:
            case LoadType.OnlySelected:
                // Stream and OnlySelected add at most one neighbour: the previous level when the
                // save is in Zone.One, or the next level when it is in the main level's last
                // checkpoint zone. A neighbour equal to mainLevel counts as none. Example: in the
                // last zone, with the next level unloaded, the queue becomes the main level and
                // then the next level.
                if (loadSecondaryLevels)
                {
                    LevelName secondLevel = LevelName.INVALID;

                    Zone checkpointZone = Zone.One;
                    Zone lastCheckpoint = LevelManager.GetLastCheckPoint(mainLevel);
                    if (SaveManager.Instance.currentZone == checkpointZone)
                    {
                        LevelName previousLevel = LevelManager.GetPreviousLevel(mainLevel);
                        if (previousLevel != mainLevel)
                        {
                            secondLevel = previousLevel;
                        }
                    }
                    else if (SaveManager.Instance.currentZone == lastCheckpoint)
                    {
                        LevelName nextLevel = LevelManager.GetNextLevel(mainLevel);
                        if (nextLevel != mainLevel)
                        {
                            secondLevel = nextLevel;
                            Logger.Info("Last checkpoint -> Auto load next level");
                        }
                    }

                    if (secondLevel != LevelName.INVALID)
                    {
                        alreadyLoaded = LevelManager.IsLevelLoaded(secondLevel);
                        if (alreadyLoaded == false)
                        {
                            // OnlySelected keeps the neighbour only if it is one of the levels
                            // registered through AddToDemoLevel.
                            if (loadType == LoadType.OnlySelected)
                            {
                                // Demo build only
                                bool demoLevelDoesNotContrainsSecondLevel = LevelManager.DemoLevelContains(secondLevel) == false;
                                if (demoLevelDoesNotContrainsSecondLevel)
                                {
                                    // Discard
                                    secondLevel = LevelName.INVALID;
                                }
                                else
                                {
                                    levelLoadQueue.Enqueue(secondLevel);
                                }
                            }
                            else
                            {
                                levelLoadQueue.Enqueue(secondLevel);
                            }
                        }
                    }
                }
                break;
        }

        // The state changes to Loading before LoadNextLevel sets the flags that
        // CheckIfLevelLoading reads.
        fsm.ChangeState(MenuStatesType.Loading);
        LoadNextLevel();
    }

    /// <summary>
    /// Dequeues until it finds a level that is still unloaded, recursing past entries that are
    /// already loaded, and arms a delayed stream for it. If the queue runs out, it arms the fake
    /// delay instead, so OnLevelLoaded is still reached after the one-second minimum. Example: an
    /// empty queue sets currentlyLoading to INVALID and waitingForFakeLoadDelay to true.
    /// </summary>
    private void LoadNextLevel()
    {
        bool alreadyLoaded;
        if (levelLoadQueue.Count > 0)
        {
            currentlyLoading = levelLoadQueue.Dequeue();
            alreadyLoaded = LevelManager.IsLevelLoaded(currentlyLoading);
        }
        else
        {
            currentlyLoading = LevelName.INVALID;
            alreadyLoaded = true;
        }

        if (alreadyLoaded == false)
        {
            waitingForFakeLoadDelay = false;
            delayLevelLoadLaunch = true;
            alreadyLoaded = true;
        }
        else
        {
            bool remainingLevels = levelLoadQueue.Count > 0;
            if (remainingLevels)
            {
                LoadNextLevel();
                return;
            }

            waitingForFakeLoadDelay = true;
            delayLevelLoadLaunch = false;
        }
    }

    /// <summary>
    /// Called by CheckIfLevelLoading after each finished level; GameStart runs only once the queue
    /// is empty.
    /// </summary>
    private void OnLevelLoaded()
    {
        bool remainingLevels = levelLoadQueue.Count > 0;
        if (remainingLevels)
        {
            LoadNextLevel();
            return;
        }
        GameStart();
    }

    internal void GoToSettingsMenu()
    {
        fsm.ChangeState(MenuStatesType.Settings);
    }

    internal void GoToSelectChapterMenu()
    {
        fsm.ChangeState(MenuStatesType.Replay);
    }

    private void GoToPressStart()
    {
        fsm.ChangeState(MenuStatesType.Start, 0);
    }

    internal void GoToMainMenuFromMenu()
    {
        GoToMainMenu();
    }

    private void GoToMainMenu()
    {
        fsm.ChangeState(MenuStatesType.MainMenu, 0);
    }

    /// <summary>
    /// MainMenu is entered with argument 0 from a submenu and 1 from the game; GoBackToGameFromMenu
    /// and GameStart are split the same way, with 0 and 1.
    /// </summary>
    internal void GoToMainMenuFromGame()
    {
        fsm.ChangeState(MenuStatesType.MainMenu, 1);
    }

    internal void GoToGameMenu()
    {
        fsm.ChangeState(MenuStatesType.GameMenu);
    }

    internal void GoBackToGameFromMenu()
    {
        fsm.ChangeState(MenuStatesType.InGame, 0);
    }

    private void GameStart()
    {
        fsm.ChangeState(MenuStatesType.InGame, 1);
    }

    /// <summary>
    /// currentNavigation is WaitingForAnimation during a delayed action, so this returns false
    /// then.
    /// </summary>
    internal bool IsGameMenuOpen()
    {
        return currentNavigation == CurrentNavigation.GameMenu;
    }

    /// <summary>
    /// Puts the player into the Call_Panick state with 2f before returning to the game.
    /// </summary>
    private void Respawn()
    {
        EntityPlayer player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
        player.ChangeState(EntityPlayer.StateType.Call_Panick, 2f);
        GoBackToGameFromMenu();
    }

    /// <summary>
    /// Rebuilds the current checkpoint in place. The loading canvas stays up until
    /// DoLevelInitPhase3, and player setup is deferred 0.2 s to DoLevelInitPhase2, which Update
    /// polls every frame.
    /// </summary>
    internal void ResetLevel()
    {
        canvas_Loading.SetActive(true);
        ResetManager.Instance.ResetAll();

        // Caching before new game reset
        CheckPointId currentCheckPoint = CheckPointManager.Instance.GetCheckPoint(SaveManager.Instance.currentAct, SaveManager.Instance.currentChapter, SaveManager.Instance.currentZone);
        Logger.Info("CURRENT CHECKPOINT " + currentCheckPoint);

        // CheckPointManager.NewGame runs before SetCurrentCheckPoint, so the cached checkpoint is
        // put back after that reset.
        CheckPointManager.Instance.NewGame();
        CheckPointManager.Instance.SetCurrentCheckPoint(currentCheckPoint);
        AudioLogManager.Instance.NewGame();

        ResetManager.Instance.ResetCheckPoint(currentCheckPoint);

        EntityPlayer player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
        player.RegisterSpawnPoint(currentCheckPoint, true);

        doInitPhase2 = true;
        doInitPhase2At = Time.time + 0.2f;
    }

    private bool doInitPhase2;
    private float doInitPhase2At;

    private float doInitPhase3At;

    /// <summary>
    /// Runs once per ResetLevel: the flag is cleared before any work, so later frames return at
    /// once. Player input is reset and blocked for 0.2 s, and phase 3 follows in the same frame.
    /// </summary>
    private void DoLevelInitPhase2()
    {
        if (doInitPhase2 == false)
        {
            return;
        }
        if (Time.time < doInitPhase2At)
        {
            return;
        }

        doInitPhase2 = false;

        this.audioSourceTracking.DoTracking(true);

        EntityPlayer player = GoRegistry.Find(RegisterUniqueTag.Player).GetComponent<EntityPlayer>();
        player.FirstInitFromMainMenu();

        player.input.Reset();
        player.input.StopInputFor(0.2f);

        doInitPhase3At = Time.time + 0.15f;
        DoLevelInitPhase3();
    }

    /// <summary>
    /// Fades the menu music out over 2 s, shows the game camera, and re-enables input sampling and
    /// the game menu.
    /// </summary>
    private void DoLevelInitPhase3()
    {
        AudioBridge.StopMusic(AudioMusic.MainMenu, 2.0f);

        this.SetGameCameraVisible(true);

        Globals.SampleUserInput = true;
        canvas_Loading.SetActive(false);

        Globals.CanOpenGameMenu = true;
        canvas_Loading.SetActive(false);
    }

    /// <summary>
    /// Does nothing in the editor. Setting quitTriggeredByPlayer first makes the OnApplicationQuit
    /// that follows Application.Quit return instead of calling back here. On the Windows player the
    /// process is killed outright.
    /// </summary>
    internal void QuitGame()
    {
        if (Application.isEditor)
        {
            return;
        }
        quitTriggeredByPlayer = true;
        AudioBridge.StopMusic(AudioMusic.MainMenu, 1f);
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            Process.GetCurrentProcess().Kill();
        }
        else
        {
            Application.Quit();
        }
    }

    private bool quitTriggeredByPlayer;

    /// <summary>
    /// A quit not started through QuitGame, such as the window closing, is routed through QuitGame.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (Application.isEditor)
        {
            return;
        }

        if (quitTriggeredByPlayer)
        {
            return;
        }
        QuitGame();
    }

    /// <summary>
    /// A missing or destroyed camera object is ignored, because Unity's GameObject bool conversion
    /// is false for both.
    /// </summary>
    internal void SetGameCameraVisible(bool value)
    {
        GameObject go = GoRegistry.Find(RegisterUniqueTag.GameCamera);
        if (!go)
        {
            return;
        }
        go.SetActive(value);
    }
}
