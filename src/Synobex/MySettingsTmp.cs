/*
 * Mirrors the six MySettings values in fields that can be written directly; SetFrom here and
 * MySettings.SetFrom copy them in each direction.
 */
using UnityEngine;

namespace Synobex
{
    internal class MySettingsTmp
    {
        internal bool audiolog_autoplay;
        internal bool audiolog_subtitles;

        internal int resolution_x;
        internal int resolution_y;
        internal bool fullscreen;
        internal bool vsync;

        internal void SetFrom(MySettings newSettings)
        {
            audiolog_autoplay = newSettings.audiolog_autoplay;
            audiolog_subtitles = newSettings.audiolog_subtitles;
            resolution_x = newSettings.resolution_x;
            resolution_y = newSettings.resolution_y;
            fullscreen = newSettings.fullscreen;
            vsync = newSettings.vsync;
        }

        /// <summary>
        /// Compares only resolution and fullscreen, so differences in vsync or the audio-log flags
        /// still count as equal.
        /// </summary>
        internal bool ScreenSettingsAreEquals(MySettings mySettings)
        {
            if (mySettings.resolution_x != resolution_x)
            {
                return false;
            }
            if (mySettings.resolution_y != resolution_y)
            {
                return false;
            }
            if (mySettings.fullscreen != fullscreen)
            {
                return false;
            }
            return true;
        }
    }
}
