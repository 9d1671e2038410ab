/*
 * Static front end that forwards play, stop, mute and soundscape calls to AudioControlU5.Instance,
 * so every call needs that singleton to have woken. It also keeps one primary soundscape in
 * primaryPlaying and primaryFade, so switching keys fades out the old primary with the fade it was
 * started with. Its static constructor subscribes to AudioEvents.OnPlayFxAtPosition.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Synobex
{
    public class AudioBridge
    {
        public static Transform root;

        /// <summary>
        /// Runs once, before the first use of any AudioBridge member, so events raised before that
        /// point are not handled here.
        /// </summary>
        static AudioBridge()
        {
            AudioEvents.OnPlayFxAtPosition += Event_PlayFxAtPosition;
        }

        #region Audio Listener

        static void DisableAudioListener()
        {
            SetAudioListenerActive(false);
        }

        static void EnableAudioListener()
        {
            SetAudioListenerActive(true);
        }

        /// <summary>
        /// Toggles the whole GameObject that holds the main camera's AudioListener, not just the
        /// component.
        /// </summary>
        static void SetAudioListenerActive(bool value)
        {
            AudioListener al = GoRegistry.Find(RegisterUniqueTag.MainCam).GetComponent<AudioListener>();
            al.gameObject.SetActive(value);
        }

        #endregion

        public static void MuteAllAudio()
        {
            AudioControlU5.Instance.Mute(true);
        }

        public static void UnMuteAllAudio()
        {
            AudioControlU5.Instance.Mute(false);
        }

        public static void SetGameSoundsVolume(float volume)
        {
        }

        public static void LowerAllButAudioLog(float volume)
        {
        }

        #region Music

        internal static void PlayMusic(AudioMusic name, float fadeIn)
        {
            Logger.Info("Play Music " + name);

            // A fadeIn of zero or less lets AudioControlU5 use the clip's own fade-in.
            AudioControlU5.Instance.PlayMusic(name, fadeIn);
        }

        internal static void StopMusic(AudioMusic name, float fadeOut)
        {
            // A fadeOut of zero or less stops over the clip data fadeOut, or at once when that is
            // zero.
            AudioControlU5.Instance.StopMusic(name, fadeOut);
        }
        #endregion

        #region Fx
        public static AudioSpawn PlayFx(Enum name)
        {
            // Plays at the origin.
            return AudioControlU5.Instance.PlayAudio(name);
        }

        public static AudioSpawn PlayFx(Enum name, Vector3 position, float volume = -1)
        {
            return AudioControlU5.Instance.PlayAudio(name, position, volume);
        }

        /// <summary>
        /// Parenting makes the sound follow transf. Like PlayAudio, it returns null when name is not
        /// registered with a mapped category.
        /// </summary>
        public static AudioSpawn PlayFx(Enum name, Transform transf, float volume = -1)
        {
            AudioSpawn spawn = AudioControlU5.Instance.PlayAudio(name, transf.position, volume);

            if (spawn != null)
                spawn.transform.SetParent(transf);

            return spawn;
        }

        /// <summary>
        /// Event handler that plays at position with the clip data volume.
        /// </summary>
        static void Event_PlayFxAtPosition(Enum name, Vector3 position)
        {
            PlayFx(name, position);
        }

        #endregion

        #region Soundscape

        /// <summary>
        /// A None primary stops the current one. A different key fades out the old primary and
        /// starts the new one. The same key does nothing.
        /// </summary>
        internal static void PlaySoundScape(SoundscapeKeyValue newKey)
        {
            if (newKey.primary == AudioSoundscape.None)
            {
                StopPrimarySoundScape();
                return;
            }

            if (primaryPlaying != newKey.primary)
            {
                StopPrimarySoundScape();

                primaryPlaying = newKey.primary;
                primaryFade = newKey.fadePrimary;

                // primaryPlaying is stored even when AudioControlU5 ignores the call under
                // PreventSoundscapeCalls, so repeating the same key afterwards starts nothing.
                AudioControlU5.Instance.PlaySoundScape(primaryPlaying, primaryFade);
            }
        }

        /// <summary>
        /// When AudioControlU5 no longer tracks the primary, it is reset to None, so the next
        /// PlaySoundScape with that key starts it again.
        /// </summary>
        internal static void CleanupAllButCurrentSoundScape()
        {
            bool run = AudioControlU5.Instance.CleanUpSoundscapeDict(primaryPlaying);
            if (!run)
            {
                primaryPlaying = AudioSoundscape.None;
            }
        }

        internal static void FadeOutAllSoundscape(float duration)
        {
            AudioControlU5.Instance.FadeOutAllSoundscape(duration);
        }

        internal static void StopAllSoundscape(bool checkForMenu = true)
        {
            AudioControlU5.Instance.StopAllSoundscape();
        }

        #endregion

        public static AudioSoundscape primaryPlaying;
        public static float primaryFade;

        /// <summary>
        /// The fade does nothing in AudioControlU5 when the key is untracked or soundscape calls
        /// are prevented, but primaryPlaying is cleared either way.
        /// </summary>
        static void StopPrimarySoundScape()
        {
            AudioControlU5.Instance.FadeOutSoundscape(primaryPlaying, primaryFade);
            primaryPlaying = AudioSoundscape.None;
        }
    }
}
