/*
 * Finds a sound enum value's clip data in two steps: the enum's type picks a category from a fixed
 * table, then the category and the value key the clip table that Register fills. Register stamps
 * the category onto the data before storing it.
 */
using System;
using System.Collections.Generic;

namespace Synobex
{
    /// <summary>
    /// The registered sounds, by category and id. A sound enum names its category by its type and
    /// its id by its value.
    /// </summary>
    public static class AudioRegistry
    {
        static readonly Dictionary<Type, AudioCategories> categories = new Dictionary<Type, AudioCategories>
        {
            { typeof(AudioMusic), AudioCategories.Music },
            { typeof(AudioEnvironment), AudioCategories.SoundFx_Environment },
            { typeof(AudioRobot), AudioCategories.SoundFx_Robot },
            { typeof(AudioPuzzle), AudioCategories.SoundFx_Puzzle },
            { typeof(AudioSoundscape), AudioCategories.SoundScapes },
            { typeof(AudioLogs), AudioCategories.AudioLog },
            { typeof(AudioCreatures), AudioCategories.SoundFx_Creatures },
            { typeof(AudioInterface), AudioCategories.SoundFx_UI }
        };

        /// <summary>
        /// The key is category and id together, so one number can name different sounds in
        /// different categories; registering the same key again replaces the earlier data.
        /// </summary>
        static readonly Dictionary<KeyValuePair<AudioCategories, int>, AudioClipData> clips = new Dictionary<KeyValuePair<AudioCategories, int>, AudioClipData>();

        /// <summary>
        /// A null entry throws NullReferenceException.
        /// </summary>
        public static void Register(AudioCategories category, AudioClipData data)
        {
            data.SetAudioCategory(category);
            clips[new KeyValuePair<AudioCategories, int>(category, data.GetId())] = data;
        }

        /// <summary>
        /// Gives false and null data when the type has no category or nothing is registered; e.g.
        /// AudioRobot.FootStep_Metal looks up (SoundFx_Robot, 1).
        /// </summary>
        public static bool GetAudioClip(Enum name, out AudioClipData data)
        {
            data = null;
            AudioCategories category;
            return categories.TryGetValue(name.GetType(), out category)
                && clips.TryGetValue(new KeyValuePair<AudioCategories, int>(category, Convert.ToInt32(name)), out data);
        }
    }
}
