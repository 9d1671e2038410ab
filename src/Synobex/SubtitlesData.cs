/*
 * Maps audio logs to their English subtitle entries, which the constructor fills once; GetEntries
 * looks one up.
 */
using System.Collections.Generic;

namespace Synobex
{
    /// <summary>
    /// The subtitles of every audio log, in English; a log without subtitles has no cues.
    /// </summary>
    class SubtitlesData
    {
        readonly Dictionary<AudioLogs, AudioLogEntries> logs = new Dictionary<AudioLogs, AudioLogEntries>();

        internal SubtitlesData()
        {
            // Add throws on a repeated key, so each log may appear only once here.
            logs.Add(AudioLogs.Log_01, SubtitlesData_01_EN.GetData());
            logs.Add(AudioLogs.Log_02, SubtitlesData_02_EN.GetData());
            logs.Add(AudioLogs.Log_03, SubtitlesData_03_EN.GetData());
            logs.Add(AudioLogs.Log_04, SubtitlesData_04_EN.GetData());
            logs.Add(AudioLogs.Log_05, SubtitlesData_05_EN.GetData());
        }

        internal AudioLogEntries GetEntries(AudioLogs audioLog)
        {
            AudioLogEntries entries;
            // A log with no entry gets a fresh empty AudioLogEntries, never null, so only Log_01
            // to Log_05 return real cues.
            return logs.TryGetValue(audioLog, out entries) ? entries : new AudioLogEntries();
        }
    }
}
