/*
 * Menu state that asks the player to confirm a new game, with Cancel and Confirm buttons navigated
 * left and right. Entering shows the confirm canvas and press-start group and hides the logo
 * group, and leaving hides the canvas and the press-start group.
 */
using UnityEngine;
using Synobex;

namespace Synobex
{
	class MenuState_Confirm_NewGame : MenuStatesButtons
    {
        internal MenuState_Confirm_NewGame(MenuManager owner) : base(owner, MenuStatesType.ConfirmNewGame)
        {
            buttons = new MyButton[2];
            buttons[0] = _owner.button_NewGameCancel;
            buttons[1] = _owner.button_NewGameConfirm;

            canMoveLeftRight = true;
        }

        protected override void OnEnter()
        {
            _owner.currentNavigation = CurrentNavigation.ConfirmNewGame;
            _owner.timeEnteredNewState = Time.time;

            _owner.canvas_ConfirmNewGame.SetActive(true);
            _owner.group_PressStart.SetActive(true);
            _owner.group_LogoPote_PressStart.SetActive(false);

            // Reset before base.OnEnter so the menu starts on Cancel.
            currentIndex = 0;
            base.OnEnter();     
        }

        protected override void OnExit()
        {
            _owner.canvas_ConfirmNewGame.SetActive(false);
            _owner.group_PressStart.SetActive(false);
        }

        internal override void Update()
        {
            if (sampler_Menu.HasInputBeenPressed() || sampler_Cancel.HasInputBeenPressed())
            {
                // Returning here skips base.Update, so the same press is not also handled as a
                // button action.
                _owner.GoToMainMenuFromMenu();
                return;
            }
            base.Update();
        }
    }
}
