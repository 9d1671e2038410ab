/*
 * Press-start state. Entering shows the main-menu visual with the press-start groups and canvas
 * and marks the prompt selected without a sound. Leaving hides only the press-start parts, so the
 * main-menu visual stays on for the next state.
 */
using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// The press-start screen: any key goes on to the main menu.
    /// </summary>
    class MenuState_Start : MenuStates
    {
        internal MenuState_Start(MenuManager owner) : base(owner, MenuStatesType.Start) { }

        protected override void OnEnter()
        {
            currentNavigation = CurrentNavigation.PressStart;
            timeEnteredNewState = Time.time;
            _owner.mainMenuVisual.SetActive(true);
            _owner.group_PressStart.SetActive(true);
            _owner.group_LogoPote_PressStart.SetActive(true);
            _owner.canvas_PressStart.SetActive(true);
            _owner.pressStartButton.SetSelected(true, false);
        }

        protected override void OnExit()
        {
            _owner.group_PressStart.SetActive(false);
            _owner.group_LogoPote_PressStart.SetActive(false);
            _owner.canvas_PressStart.SetActive(false);
        }

        internal override void Update()
        {
            // Only the any-key sampler is read here; Menu and Cancel get no separate handling.
            if (_owner.sampler_AnyKey.HasInputBeenPressed())
            {
                _owner.pressStartButton.FlashButton();
                _owner.StartDelayedAction(ButtonActions.GoMainMenuFromSubMenu);
            }
        }
    }
}
