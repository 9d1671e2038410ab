/*
 * Menu state for the backpack that only writes a log line on entry, while its exit and per-frame
 * update do nothing.
 */
using UnityEngine;
using Synobex;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Synobex
{
	class MenuState_BackPack : MenuStates
    {
        internal MenuState_BackPack(MenuManager owner) : base(owner, MenuStatesType.BackPack) { }

        protected override void OnEnter()
        {
            Logger.Info("==> MENU SETTINGS");
        }

        protected override void OnExit()
        {
        }

        internal override void Update()
        {
        }
    }
}
