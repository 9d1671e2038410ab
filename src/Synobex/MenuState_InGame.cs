/*
 * Menu state for play itself. On entry, PassedObj picks the path: 0 resumes from the pause menu,
 * and any other value starts play through ResetLevel. Update opens the game menu on menu input
 * when Globals.CanOpenGameMenu allows it.
 */
using UnityEngine;
using System;

namespace Synobex
{
	class MenuState_InGame : MenuStates
    {
        internal MenuState_InGame(MenuManager owner) : base(owner, MenuStatesType.InGame) { }

        protected override void OnEnter()
        {
            Logger.Info("==> MENU IN GAME");

            Int32 menuIndex = 0;
            // A null PassedObj is logged and treated as 0, so play resumes.
            if(PassedObj == null)
            {
                Logger.Info("ERROR -> This should be set");
            }
            else
            {
                // Unboxing throws InvalidCastException unless PassedObj holds a boxed int.
                menuIndex = (int)PassedObj;
            }
                
            if (menuIndex == 0)
            {
                GoBackToGameFromMenu();
            }
            else
            {
                GameStart();
            }
        }

        internal void GoBackToGameFromMenu()
        {
            // Turns input sampling back on after MenuState_GameMenu turned it off on entry.
            Globals.SampleUserInput = true;
            currentNavigation = CurrentNavigation.Game;
            timeEnteredNewState = Time.time;
            _owner.canvas_GameMenu.SetActive(false);
        }

        private void GameStart()
        {
            currentNavigation = CurrentNavigation.Game;
            timeEnteredNewState = Time.time;

            _owner.ResetLevel();
        }

        protected override void OnExit()
        {
        }

        internal override void Update()
        {
            if (Globals.CanOpenGameMenu && sampler_Menu.HasInputBeenPressed())
            {
                _owner.GoToGameMenu();
            }
        }
    }
}
