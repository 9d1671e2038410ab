namespace Synobex
{
    /// <summary>
    /// One subtitle cue: shown from playAtTime seconds into the log.
    /// </summary>
    public class AudioLogEntry
    {
        public float playAtTime;
        public string text;
    }
}
