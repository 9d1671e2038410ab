/*
 * Menu state shown while loading. On entry it records the load start time on the owner, hides the
 * main menu visual and shows the loading canvas, which OnExit hides again, while Update does
 * nothing.
 */
using UnityEngine;

namespace Synobex
{
	class MenuState_Loading : MenuStates
    {
        internal MenuState_Loading(MenuManager owner) : base(owner, MenuStatesType.Loading) { }

        protected override void OnEnter()
        {
            base.OnEnter();
            currentNavigation = CurrentNavigation.Loading;
            timeEnteredNewState = Time.time;
            _owner.timeStartedLoading = Time.time; 
            _owner.mainMenuVisual.SetActive(false);
            _owner.canvas_Loading.SetActive(true);
        }
        protected override void OnExit()
        {
            _owner.canvas_Loading.SetActive(false);
        }

        internal override void Update()
        {            
        }
    }
}
