using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// The main menu, with the buttons of a saved game or of none. Entered with 1 from the start
    /// or from play: play stops (no pause menu, no player input, the game camera hidden) and the
    /// menu music plays; entered with 0 from a sub-menu.
    /// </summary>
    class MenuState_MainMenu : MenuStatesButtons
    {
        readonly MyButton[] buttonsWithSave;
        readonly MyButton[] buttonsNoSave;

        internal MenuState_MainMenu(MenuManager owner) : base(owner, MenuStatesType.MainMenu)
        {
            buttonsWithSave = new MyButton[] {
                _owner.button_NewGame, _owner.button_Continue, _owner.button_Replay,
                _owner.button_SelectChapter, _owner.button_Settings, _owner.button_Exit
            };
            buttonsNoSave = new MyButton[] {
                _owner.button_NewGame_NoSave, _owner.button_Settings_NoSave, _owner.button_Exit_NoSave
            };
            canMoveLeftRight = false;
        }

        protected override void OnEnter()
        {
            currentNavigation = CurrentNavigation.MainMenu;
            timeEnteredNewState = Time.time;

            if (PassedObj != null && (int)PassedObj == 1)
            {
                Globals.CanOpenGameMenu = false;
                Globals.SampleUserInput = false;
                _owner.SetGameCameraVisible(false);
                _owner.canvas_GameMenu.SetActive(false);
                AudioBridge.PlayMusic(AudioMusic.MainMenu, 1f);
            }

            bool hasSaveGame = SaveManager.Instance.hasSaveGame;
            buttons = hasSaveGame ? buttonsWithSave : buttonsNoSave;
            _owner.mainMenuVisual.SetActive(true);
            _owner.canvas_MainMenu_WithSaveGame.SetActive(hasSaveGame);
            _owner.canvas_MainMenu_NoSaveGame.SetActive(!hasSaveGame);

            currentIndex = 0;
            base.OnEnter();
        }

        protected override void OnExit()
        {
            _owner.canvas_MainMenu_WithSaveGame.SetActive(false);
            _owner.canvas_MainMenu_NoSaveGame.SetActive(false);
        }
    }
}
