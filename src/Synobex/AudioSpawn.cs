/*
 * Pooled wrapper around one AudioSource. SetAudioClip configures the source from clip data
 * (variant, loop, 3D blend, pitch, volume and mixer group) and starts playback. OnUpdate then
 * drives fades frame by frame from timeStartedFade, fadeDuration, volumeStart and volumeTarget.
 * Non-looping clips with a fadeOut begin fading on their own near the end, a finished fade-out
 * stops and despawns the spawn, and CheckForDespawn reports true whenever the source is silent.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

namespace Synobex
{
    public class AudioSpawn : Spawnable
    {
        public AudioSource audioSource;

        /// <summary>
        /// Holds the clip data from SetAudioClip. It is null until then, which GetCategory reports
        /// as NONE.
        /// </summary>
        AudioClipData _audioClip;

        /// <summary>
        /// Set by both FadeIn and FadeOut; OnUpdate checks it before isFadingOut.
        /// </summary>
        bool isFadingIn;

        float timeStartedFade;
        float fadeDuration;

        float volumeStart;
        float volumeTarget;

        #region BASIC CHECKS

        internal bool HasAudioSource()
        {
            if (audioSource && audioSource.clip)
            {
                return true;
            }

            return false;
        }

        internal string ClipName()
        {
            if (HasAudioSource())
            {
                return audioSource.clip.name;
            }

            return "null source";
        }

        internal float GetDataVolume()
        {
            return _audioClip.volume;
        }

        internal int GetId()
        {
            return _audioClip.GetId();
        }

        internal AudioCategories GetCategory()
        {
            if (_audioClip != null)
            {
                return _audioClip.GetAudioCategory();
            }

            return AudioCategories.NONE;
        }

        internal float AudioTime()
        {
            return audioSource.time;
        }

        /// <summary>
        /// In real seconds: the clip's remaining seconds over its pitch. Clamped at 0 so comparisons
        /// against fade lengths never see negative time.
        /// </summary>
        internal float TimeUntilEnd()
        {
            float a = (audioSource.clip.length - audioSource.time) / audioSource.pitch;
            if (a < 0)
            {
                a = 0;
            }
            return a;
        }

        #endregion




        #region BasicPlayStop

        /// <summary>
        /// Applies one clip data entry to the source and calls Play, so the spawn is sounding or
        /// fading in when this returns.
        /// </summary>
        internal void SetAudioClip(AudioClipData audioClip, AudioMixerGroup mixerGroup)
        {
            _audioClip = audioClip;

            int max = audioClip.audioClip.Length;
            int random;
            if (max == 1)
            {
                random = 0;
            }
            else
            {
                // Integer Random.Range excludes max, so the index runs from 0 to max-1.
                random = UnityEngine.Random.Range(0, max);
            }

            audioSource.clip = audioClip.audioClip[random];

            audioSource.loop = _audioClip.loop;

            if (_audioClip.is3d)
            {
                audioSource.spatialBlend = 1f;
            }
            else
            {
                audioSource.spatialBlend = 0;
            }

            float pitch = 1;
            if (_audioClip.randomPitch != 0)
            {
                // The pitch and its random spread are in semitones; TransformPitch converts them
                // to a playback rate.
                pitch *= TransformPitch(_audioClip.pitch + UnityEngine.Random.Range(-_audioClip.randomPitch, _audioClip.randomPitch));
            }
            else
            {
                pitch *= TransformPitch(_audioClip.pitch);
            }

            audioSource.pitch = pitch;

            if (_audioClip.randomVolume != 0)
            {
                // For example, volume 0.8 with randomVolume 0.1 gives a volume between 0.7 and
                // 0.9.
                SetVolume(_audioClip.volume + UnityEngine.Random.Range(-_audioClip.randomVolume, _audioClip.randomVolume));
            }
            else
            {
                SetVolume(_audioClip.volume);
            }

            audioSource.outputAudioMixerGroup = mixerGroup;

            // Default audible range; callers such as PlayAudioAtPosition override it afterwards.
            audioSource.maxDistance = 25;

            Play();
        }

        /// <summary>
        /// Every 12 semitones doubles the rate: 12 gives 2, -12 gives 0.5 and 0 gives 1. A ±2
        /// spread gives about 0.891 to 1.122.
        /// </summary>
        float TransformPitch(float pitchSemiTones)
        {
            return Mathf.Pow(2, pitchSemiTones / 12);
        }

        /// <summary>
        /// With a data fadeIn, playback goes through FadeIn and can be refused; otherwise it starts
        /// at once at the current volume. Returns whether playback or a fade-in began, and only in
        /// that case clears the fade-out and stop flags.
        /// </summary>
        internal bool Play()
        {
            bool fade = false;

            if (_audioClip.fadeIn > 0)
            {
                fade = FadeIn(_audioClip.fadeIn);
            }
            else
            {
                isFadingIn = false;
                audioSource.Play();
                fade = true;
            }

            //if other than false, then reset this
            if (fade)
            {
                isFadingOut = false;
                isStopRequested = false;
            }

            return fade;
        }

        internal bool IsLooping()
        {
            return _audioClip.loop;
        }

        internal bool IsPlaying()
        {
            return audioSource.isPlaying;
        }

        internal bool isFadingOut
        {
            get; private set;
        }

        /// <summary>
        /// Set by RequestStop and RequestFadeOut, and cleared when Play or FadeIn succeeds.
        /// </summary>
        internal bool isStopRequested
        {
            get; private set;
        }

        /// <summary>
        /// Request the Stop so it can either play the fade out OR stop instantly
        /// </summary>
        internal void RequestStop()
        {
            isStopRequested = true;
            Stop();
        }

        /// <summary>
        /// With no data fadeOut the source stops at once, after which CheckForDespawn reports true.
        /// </summary>
        void Stop()
        {
            if (_audioClip.fadeOut > 0)
            {
                FadeOut(_audioClip.fadeOut);
            }
            else
            {
                audioSource.Stop();
            }
        }

        internal void RequestFadeOut(float duration)
        {
            isStopRequested = true;
            FadeOut(duration);
        }

        void FadeOut()
        {
            FadeOut(_audioClip.fadeOut);
        }

        /// <summary>
        /// Sets both flags. OnUpdate ramps the volume down in its fade-in branch, and on the frame
        /// after the ramp ends, the fade-out branch stops and despawns the spawn. For a non-looping
        /// clip the duration is capped at the time left: 3 s requested with 1.2 s left gives 1.2 s.
        /// </summary>
        void FadeOut(float duration)
        {
            if (!IsActive)
            {
                return;
            }

            isFadingOut = true;
            isFadingIn = true;




            volumeStart = GetVolume();
            volumeTarget = 0;

            timeStartedFade = Time.time;

            if (!_audioClip.loop)
            {
                float end = TimeUntilEnd();
                if (duration > end)
                {
                    duration = end;
                }
            }

            fadeDuration = duration;
        }

        internal bool FadeIn()
        {
            return FadeIn(_audioClip.fadeIn);
        }

        /// <summary>
        /// For a non-looping clip with a data fadeOut, this refuses when less time remains than the
        /// data fadeIn plus fadeOut; the duration argument is not part of that test. For example,
        /// fadeIn 1, fadeOut 2 and 2.5 s left returns false. A fade already running continues from
        /// the current volume, and a source still audible is not restarted. Otherwise the fade
        /// starts from 0 and the source is played again. The target is always the clip data volume.
        /// </summary>
        internal bool FadeIn(float duration)
        {
            if (!IsActive)
            {
                return false;
            }

            //not enough time!
            if (!_audioClip.loop && _audioClip.fadeOut > 0)
            {
                if (TimeUntilEnd() < _audioClip.fadeIn + _audioClip.fadeOut)
                {
                    return false;
                }
            }

            bool fadingOut = false;

            if (isFadingOut || isFadingIn)
            {
                float x = (Time.time - timeStartedFade) / fadeDuration;
                fadeDuration = duration;

                volumeStart = GetVolume();

                if (volumeStart > 0 && audioSource.isPlaying)
                {
                    fadingOut = true;
                }
            }
            else
            {
                fadeDuration = duration;
                volumeStart = 0;
            }

            isStopRequested = false;
            isFadingOut = false;
            isFadingIn = true;
            volumeTarget = _audioClip.volume;
            timeStartedFade = Time.time;

            SetVolume(volumeStart);

            if (!fadingOut)
            {
                audioSource.Play();
            }

            return true;
        }

        internal float GetVolume() { return audioSource.volume; }

        internal void SetVolume(float newVolume) { audioSource.volume = newVolume; }

        #endregion

        #region Mber Overrides

        internal override void OnInit()
        {
        }

        internal override void OnPreSpawn()
        {
        }

        internal override void OnSpawn()
        {
        }


        internal override void OnDesSpawn()
        {
            //If played too many, others will despawn before their time
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }

        /// <summary>
        /// Reports true for any silent source, whether it was stopped, has finished or never
        /// started.
        /// </summary>
        protected override bool CheckForDespawn()
        {
            //soundcheck
            if (!audioSource.isPlaying)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Progress is elapsed time divided by fadeDuration. For example, a 2 s fade from 0 to 0.8
        /// is at volume 0.2 after 0.5 s.
        /// </summary>
        protected override void OnUpdate()
        {
            if (isFadingIn)
            {
                float i = (Time.time - timeStartedFade) / fadeDuration;

                if (i >= 1f)
                {
                    SetVolume(volumeTarget);
                    isFadingIn = false;
                }
                else
                {
                    SetVolume(Mathf.Lerp(volumeStart, volumeTarget, i));
                }
            }
            else if (isFadingOut)
            {
                float i = (Time.time - timeStartedFade) / fadeDuration;

                if (i >= 1f)
                {
                    SetVolume(volumeTarget);
                    isFadingOut = false;

                    audioSource.Stop();

                    DeSpawn();
                }
                else
                {
                    SetVolume(Mathf.Lerp(volumeStart, volumeTarget, i));
                }
            }
            else if (!_audioClip.loop && audioSource.isPlaying)
            {
                //if it's not looping, check for fadeout ending
                if (_audioClip.fadeOut > 0)
                {
                    //make sure audio will end after fadeout
                    if (TimeUntilEnd() < _audioClip.fadeOut)
                    {
                        // Once FadeOut runs it sets isFadingIn, so this branch is not reached
                        // again during the fade.
                        FadeOut(_audioClip.fadeOut);
                    }
                }
            }
        }

        #endregion
    }
}
