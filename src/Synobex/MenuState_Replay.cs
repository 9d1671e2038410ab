/*
 * Runs the replay menu as a menu state. Entering shows its canvas, loads the thumbnails once per
 * state instance, rebuilds the buttons and selects the first. Each Update then leaves for the main
 * menu, moves the selection, or stores the chosen checkpoint and starts a delayed load. The index
 * ties the selected button to the preview and the checkpoint id.
 */
using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// Replay a chapter: the grid of 40 moments, 5 to a row, moved with the arrows (wrapping),
    /// with the large preview of the selected one. Picking a moment reached in the save makes it
    /// the current checkpoint and plays from it.
    /// </summary>
    class MenuState_Replay : MenuStates
    {
        const int columns = 5;
        /// <summary>
        /// Set after the first load, so later entries reuse the thumbnails.
        /// </summary>
        bool thumbnailsLoaded;
        int currentIndex;

        internal MenuState_Replay(MenuManager owner) : base(owner, MenuStatesType.Replay) { }

        MyButton[] Buttons
        {
            get { return _owner.layoutReplay.buttons_checkpoints; }
        }

        protected override void OnEnter()
        {
            currentNavigation = CurrentNavigation.Menu_ReplayChapter;
            timeEnteredNewState = Time.time;
            _owner.canvas_Replay.SetActive(true);

            if (!thumbnailsLoaded)
            {
                _owner.layoutReplay.LoadThumbnailsFromResources();
                thumbnailsLoaded = true;
            }
            _owner.layoutReplay.CreateButtonsLayout();

            // Each entry starts at the first button and clears any selection left from before.
            currentIndex = 0;
            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].SetSelected(i == currentIndex, false);
            }
            _owner.layoutReplay.SetPreviewImage(currentIndex);
        }

        protected override void OnExit()
        {
            _owner.canvas_Replay.SetActive(false);
        }

        internal override void Update()
        {
            // Menu or cancel wins over the arrows pressed in the same frame, and only one arrow or
            // select is handled per frame.
            if (sampler_Menu.HasInputBeenPressed() || sampler_Cancel.HasInputBeenPressed())
            {
                _owner.GoToMainMenuFromMenu();
                return;
            }
            if (_owner.sampler_Right.HasInputBeenPressed())
            {
                MoveSelection(1);
            }
            else if (_owner.sampler_Left.HasInputBeenPressed())
            {
                MoveSelection(-1);
            }
            else if (_owner.sampler_Down.HasInputBeenPressed())
            {
                MoveSelection(columns);
            }
            else if (_owner.sampler_Up.HasInputBeenPressed())
            {
                MoveSelection(-columns);
            }
            else if (_owner.sampler_Select.HasInputBeenPressed())
            {
                MyButton button = Buttons[currentIndex];
                // A disabled button does nothing and the menu stays open.
                if (button.IsDisabled)
                {
                    return;
                }
                button.FlashButton();
                SaveManager.Instance.SetCurrenCheckPoint(_owner.layoutReplay.GetCheckpointId(currentIndex));
                _owner.StartDelayedAction(ButtonActions.LoadCheckpoint);
            }
        }

        void MoveSelection(int step)
        {
            Buttons[currentIndex].SetSelected(false);
            // Adding Length keeps the sum non-negative before the modulo, so the index wraps: with
            // 40 buttons, Up from 2 gives (2 - 5 + 40) % 40 = 37, and Right from 39 gives 0.
            currentIndex = (currentIndex + step + Buttons.Length) % Buttons.Length;
            Buttons[currentIndex].SetSelected(true);
            _owner.layoutReplay.SetPreviewImage(currentIndex);
        }
    }
}
