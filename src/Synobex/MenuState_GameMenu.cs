/*
 * Pause menu state with Resume, Respawn and Main Menu buttons, navigated up and down only.
 * Entering stops user input sampling, shows the menu canvas, selects Resume and saves progress.
 * Pressing menu or cancel returns to the game.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Synobex
{
	class MenuState_GameMenu : MenuStatesButtons
    {
        internal MenuState_GameMenu(MenuManager owner) : base(owner, MenuStatesType.GameMenu)
        {
            canMoveLeftRight = false;
            buttons = new MyButton[3];
            buttons[0] = _owner.button_ResumeGame;
            buttons[1] = _owner.button_Respawn;
            buttons[2] = _owner.button_MainMenu;
        }

        protected override void OnEnter()
        {
            Globals.SampleUserInput = false;
            currentNavigation = CurrentNavigation.GameMenu;
            timeEnteredNewState = Time.time;
            _owner.canvas_GameMenu.SetActive(true);

            currentIndex = 0;
            // Saves every time the pause menu opens.
            SaveManager.Instance.Save();

            base.OnEnter();
        }

        protected override void OnExit()
        {
            _owner.canvas_GameMenu.SetActive(false);
        }

        internal override void Update()
        {
            if (sampler_Menu.HasInputBeenPressed() || sampler_Cancel.HasInputBeenPressed())
            {
                _owner.GoBackToGameFromMenu();
                return;
            }
            base.Update();
        }
    }
}
