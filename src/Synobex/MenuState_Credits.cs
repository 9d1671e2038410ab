/*
 * Menu state that plays the credit roll on entry and stops it on exit. Update returns to the main
 * menu when the roll finishes or when cancel or menu is pressed.
 */
using UnityEngine;

namespace Synobex
{
	class MenuState_Credits : MenuStates
    {
        internal MenuState_Credits(MenuManager owner) : base(owner, MenuStatesType.Credit) { }

        protected override void OnEnter()
        {
            base.OnEnter();
            UI_Manager.Instance.creditRollPlayer.Play(); 
        }
        protected override void OnExit()
        {
            UI_Manager.Instance.creditRollPlayer.Stop();
        }

        internal override void Update()
        {            
            // Checked first, so once the roll has ended the input check is skipped.
            if(!UI_Manager.Instance.creditRollPlayer.isPlaying)
            {
                _owner.GoToMainMenuFromMenu();
                return;
            }
            if (sampler_Cancel.HasInputBeenPressed() || sampler_Menu.HasInputBeenPressed())
            {
                _owner.GoToMainMenuFromMenu();
                return;
            }
        }
    }
}
