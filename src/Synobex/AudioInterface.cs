namespace Synobex
{
    /// <summary>
    /// Menu sounds (category SoundFx_UI). None (0) is no sound.
    /// </summary>
    public enum AudioInterface
    {
        None,
        MainMenu_Select,
        Menu_Select
    }
}
