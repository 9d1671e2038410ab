/*
 * Settings state built on the button-row base. The constructor loads and applies the saved
 * settings once. Each entry copies them into edited and finds the matching resolution row. Update
 * sends Left/Right on the resolution row to ChangeResolution and leaves everything else to the
 * base navigation. The overridden Select toggles a field of edited or calls Apply, then redraws.
 */
using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// The settings menu. The saved settings are loaded and applied when the menu is built, so
    /// they hold from the start. Toggles and the resolution (Left/Right on its row) change a copy;
    /// Apply makes the copy the settings, applies them, sets the screen when its size or mode
    /// changed, and saves them. Menu or Cancel leaves without applying.
    /// </summary>
    class MenuState_Settings : MenuStatesButtons
    {
        /// <summary>
        /// Width and height pairs from smallest to largest; the arrows step through the rows by
        /// index, so this order is what Left and Right walk.
        /// </summary>
        static readonly int[,] resolutions = { { 1280, 720 }, { 1366, 768 }, { 1600, 900 }, { 1920, 1080 }, { 2560, 1440 } };

        readonly MySettings settings = new MySettings();
        readonly MySettingsTmp edited = new MySettingsTmp();
        int resolutionIndex;

        internal MenuState_Settings(MenuManager owner) : base(owner, MenuStatesType.Settings)
        {
            buttons = new MyButton[] {
                _owner.button_settings_autoplay, _owner.button_settings_subtitles, _owner.button_settings_resolution,
                _owner.button_settings_fullscreen, _owner.button_settings_vsync, _owner.button_settings_apply
            };
            // Rows move with Up/Down only, which leaves Left/Right free for the resolution row.
            canMoveLeftRight = false;
            settings.Load();
            settings.Apply();
        }

        protected override void OnEnter()
        {
            currentNavigation = CurrentNavigation.Menu_Settings;
            timeEnteredNewState = Time.time;
            _owner.canvas_Settings.SetActive(true);

            edited.SetFrom(settings);
            // A saved size missing from the table falls back to the last row (2560 x 1440) for the
            // arrows, while edited keeps the saved size until an arrow is pressed. For example,
            // 1920 x 1080 matches row 3.
            resolutionIndex = resolutions.GetLength(0) - 1;
            for (int i = 0; i < resolutions.GetLength(0); i++)
            {
                if (resolutions[i, 0] == edited.resolution_x && resolutions[i, 1] == edited.resolution_y)
                {
                    resolutionIndex = i;
                }
            }
            ShowSettings();

            // The selection restarts on autoplay at each entry; currentIndex is set before
            // base.OnEnter, which draws the selected button from it.
            currentIndex = 0;
            base.OnEnter();
        }

        protected override void OnExit()
        {
            _owner.canvas_Settings.SetActive(false);
        }

        internal override void Update()
        {
            if (sampler_Menu.HasInputBeenPressed() || sampler_Cancel.HasInputBeenPressed())
            {
                _owner.GoToMainMenuFromMenu();
                return;
            }
            // Returning after a resolution step keeps the base Update from also reading a move or
            // Select in the same frame.
            if (buttons[currentIndex] == _owner.button_settings_resolution)
            {
                if (_owner.sampler_Left.HasInputBeenPressed())
                {
                    ChangeResolution(-1, _owner.button_ArrowLeft);
                    return;
                }
                if (_owner.sampler_Right.HasInputBeenPressed())
                {
                    ChangeResolution(1, _owner.button_ArrowRight);
                    return;
                }
            }
            base.Update();
        }

        void ChangeResolution(int step, MyButton arrow)
        {
            // Clamped, not wrapped: Right at 2560 x 1440 stays on row 4 and writes the same size
            // again.
            resolutionIndex = Mathf.Clamp(resolutionIndex + step, 0, resolutions.GetLength(0) - 1);
            edited.resolution_x = resolutions[resolutionIndex, 0];
            edited.resolution_y = resolutions[resolutionIndex, 1];
            arrow.FlashButton();
            ShowSettings();
        }

        /// <summary>
        /// Replaces the base Select, so there is no disabled check and no delayed action. The
        /// resolution row matches no branch and only flashes and redraws.
        /// </summary>
        protected override void Select(MyButton button)
        {
            button.FlashButton();
            if (button == _owner.button_settings_autoplay)
            {
                edited.audiolog_autoplay = !edited.audiolog_autoplay;
            }
            else if (button == _owner.button_settings_subtitles)
            {
                edited.audiolog_subtitles = !edited.audiolog_subtitles;
            }
            else if (button == _owner.button_settings_fullscreen)
            {
                edited.fullscreen = !edited.fullscreen;
            }
            else if (button == _owner.button_settings_vsync)
            {
                edited.vsync = !edited.vsync;
            }
            else if (button == _owner.button_settings_apply)
            {
                Apply();
            }
            ShowSettings();
        }

        void Apply()
        {
            // The comparison runs before settings.SetFrom, which overwrites the values it is
            // checked against.
            if (!edited.ScreenSettingsAreEquals(settings))
            {
                Screen.SetResolution(edited.resolution_x, edited.resolution_y, edited.fullscreen);
            }
            settings.SetFrom(edited);
            settings.Apply();
            settings.Save();
            Logger.Info("Settings applied: autoplay " + settings.audiolog_autoplay + ", subtitles " + settings.audiolog_subtitles
                + ", " + settings.resolution_x + " x " + settings.resolution_y + ", full screen " + settings.fullscreen + ", vsync " + settings.vsync);
        }

        /// <summary>
        /// A checked box shows its tick; an unchecked one is shown disabled.
        /// </summary>
        void ShowSettings()
        {
            ShowCheckBox(_owner.button_CheckBox_Autoplay, edited.audiolog_autoplay);
            ShowCheckBox(_owner.button_CheckBox_Subtitles, edited.audiolog_subtitles);
            ShowCheckBox(_owner.button_CheckBox_FullScreen, edited.fullscreen);
            ShowCheckBox(_owner.button_CheckBox_VSync, edited.vsync);
            // Read from edited, so a size chosen with the arrows shows before Apply saves it.
            _owner.text_settings_resolution.text = edited.resolution_x + " x " + edited.resolution_y;
        }

        static void ShowCheckBox(MyButton checkBox, bool value)
        {
            if (value)
            {
                checkBox.SetEnabled();
            }
            else
            {
                checkBox.SetDisabled();
            }
        }
    }
}
