/*
 * Runs the checkpoint grid as a menu state. Entering records the navigation and entry time on the
 * owner, shows the canvas and rebuilds the button grid. Each frame, Update reads the owner's
 * samplers and acts on at most one press. The first input found in its else-if order wins.
 */
using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// The grid of every checkpoint, moved with the arrows; picking one makes it the current
    /// checkpoint and plays from it.
    /// </summary>
    class MenuState_SelectCheckpoint : MenuStates
    {
        internal MenuState_SelectCheckpoint(MenuManager owner) : base(owner, MenuStatesType.SelectCheckpoint) { }

        protected override void OnEnter()
        {
            currentNavigation = CurrentNavigation.Menu_SelectCheckpoint;
            timeEnteredNewState = Time.time;
            _owner.canvas_SelectCheckpoint.SetActive(true);
            // Runs on every entry, after the canvas is active, so the grid is laid out anew each
            // time the state opens.
            _owner.layoutSelectCheckpoint.CreateButtonsLayout();
        }

        protected override void OnExit()
        {
            _owner.canvas_SelectCheckpoint.SetActive(false);
        }

        internal override void Update()
        {
            AutoLayout_Buttons_AllCheckpoints layout = _owner.layoutSelectCheckpoint;
            // Menu and Cancel come first, so leaving wins over a move or a pick pressed in the
            // same frame.
            if (sampler_Menu.HasInputBeenPressed() || sampler_Cancel.HasInputBeenPressed())
            {
                _owner.GoToMainMenuFromMenu();
            }
            else if (_owner.sampler_Right.HasInputBeenPressed())
            {
                layout.MoveRight();
            }
            else if (_owner.sampler_Left.HasInputBeenPressed())
            {
                layout.MoveLeft();
            }
            else if (_owner.sampler_Down.HasInputBeenPressed())
            {
                layout.MoveDown();
            }
            else if (_owner.sampler_Up.HasInputBeenPressed())
            {
                layout.MoveUp();
            }
            else if (_owner.sampler_Select.HasInputBeenPressed())
            {
                layout.GetSelectedButton().FlashButton();
                // The checkpoint is stored before the delayed action starts, so it is already set
                // when LoadCheckpoint runs.
                SaveManager.Instance.SetCurrenCheckPoint(layout.GetCurrentCheckpoint());
                _owner.StartDelayedAction(ButtonActions.LoadCheckpoint);
            }
        }
    }
}
