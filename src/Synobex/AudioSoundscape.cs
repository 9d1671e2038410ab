namespace Synobex
{
    /// <summary>
    /// Zone ambiences (category SoundScapes). None (0) stops the soundscape.
    /// </summary>
    public enum AudioSoundscape
    {
        None,
        Ambience_01,
        Ambience_02
    }
}
