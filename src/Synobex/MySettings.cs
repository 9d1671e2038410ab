/*
 * Holds the audio-log and display options. Load reads three flags from PlayerPrefs and takes
 * fullscreen and resolution from the current Screen, while Save writes back only those three
 * flags. Apply passes vsync to QualitySettings and the audio-log flags to Globals. Resolution and
 * fullscreen are only stored here, and SetFrom copies them from a MySettingsTmp.
 */
using UnityEngine;

namespace Synobex
{
    internal class MySettings
    {
        internal bool audiolog_autoplay { get; private set; }
        internal bool audiolog_subtitles { get; private set; }

        internal int resolution_x { get; private set; }
        internal int resolution_y { get; private set; }
        internal bool fullscreen { get; private set; }
        internal bool vsync { get; private set; }

        internal void SetAutoPlay(bool value)
        {
            audiolog_autoplay = value;
        }

        internal void SetSubtitles(bool value)
        {
            audiolog_subtitles = value;
        }

        internal void SetFullscreen(bool value)
        {
            fullscreen = value;
        }

        internal void SetVSync(bool value)
        {
            vsync = value;
        }

        internal void Load()
        {
            // Keys missing from PlayerPrefs fall back to autoplay on, subtitles on and vsync off.
            audiolog_autoplay = GetBool("audiolog_autoplay", true);
            audiolog_subtitles = GetBool("audiolog_subtitles", true);
            vsync = GetBool("settings_vsync", false);

            fullscreen = Screen.fullScreen;
            resolution_x = Screen.width;
            resolution_y = Screen.height;
        }

        internal void Apply()
        {
            if (vsync)
            {
                // A vSyncCount of 1 waits for every vertical blank; 0 turns vsync off.
                QualitySettings.vSyncCount = 1;
            }
            else
            {
                QualitySettings.vSyncCount = 0;
            }
            Globals.AUDIOLOG_AUTOPLAY = audiolog_autoplay;
            Globals.AUDIOLOG_SUBTITLES = audiolog_subtitles;
        }

        internal void SetFrom(MySettingsTmp newSettings)
        {
            audiolog_autoplay = newSettings.audiolog_autoplay;
            audiolog_subtitles = newSettings.audiolog_subtitles;
            resolution_x = newSettings.resolution_x;
            resolution_y = newSettings.resolution_y;
            fullscreen = newSettings.fullscreen;
            vsync = newSettings.vsync;
        }

        internal void Save()
        {
            PlayerPrefs.SetInt("audiolog_autoplay", audiolog_autoplay ? 1 : 0);
            PlayerPrefs.SetInt("audiolog_subtitles", audiolog_subtitles ? 1 : 0);            
            PlayerPrefs.SetInt("settings_vsync", vsync ? 1 : 0);
        }

        /// <summary>
        /// Flags are stored as 1 or 0, and any other stored number reads as false. Example: a
        /// missing key with a default of true returns 1, which reads as true.
        /// </summary>
        private bool GetBool(string key, bool defaultValue)
        {
            int value = PlayerPrefs.GetInt(key, defaultValue ? 1 : 0);
            return (value == 1);
        }
    }
}
