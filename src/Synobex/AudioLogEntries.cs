/*
 * Holds one log's subtitle cues in a list; callers add cues, then read each cue's start time and
 * text by position, from 0 to Count() - 1.
 */
using System.Collections.Generic;

namespace Synobex
{
    /// <summary>
    /// The subtitle cues of one log, in play order.
    /// </summary>
    public class AudioLogEntries
    {
        readonly List<AudioLogEntry> entries = new List<AudioLogEntry>();

        internal void Add(AudioLogEntry entry)
        {
            entries.Add(entry);
        }

        internal int Count()
        {
            return entries.Count;
        }

        /// <summary>
        /// An index outside 0 to Count() - 1 throws ArgumentOutOfRangeException from the list.
        /// </summary>
        internal float GetPlayTime(int index)
        {
            return entries[index].playAtTime;
        }

        internal string GetText(int index)
        {
            return entries[index].text;
        }
    }
}
