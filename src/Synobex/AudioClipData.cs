using System;
using UnityEngine;

namespace Synobex
{
    /// <summary>
    /// One registered sound: its variants (one is picked at random), loop and 3D flags, pitch in
    /// semitones and volume with their random ranges, fade times, and its id, the integer value
    /// of the sound's enum. The category is the one it was registered under.
    /// </summary>
    [Serializable]
    public class AudioClipData
    {
        public int id;
        public AudioClip[] audioClip;
        public bool loop;
        public bool is3d;
        public float pitch;
        public float randomPitch;
        public float volume = 1f;
        public float randomVolume;
        public float fadeIn;
        public float fadeOut;

        AudioCategories category;

        internal int GetId()
        {
            return id;
        }

        internal AudioCategories GetAudioCategory()
        {
            return category;
        }

        internal void SetAudioCategory(AudioCategories category)
        {
            this.category = category;
        }
    }
}
