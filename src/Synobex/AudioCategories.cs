namespace Synobex
{
    /// <summary>
    /// The mixer group a sound plays through.
    /// </summary>
    public enum AudioCategories
    {
        NONE,
        Music,
        SoundFx_Environment,
        SoundFx_Robot,
        SoundFx_Puzzle,
        SoundScapes,
        AudioLog,
        SoundFx_Creatures,
        SoundFx_UI
    }
}
