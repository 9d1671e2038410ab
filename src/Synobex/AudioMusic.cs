namespace Synobex
{
    /// <summary>
    /// Music tracks (category Music). None (0) is no sound.
    /// </summary>
    public enum AudioMusic
    {
        None,
        MainMenu,
        cinematiqueVidaPart2,
        V3_end_credits,
        EndCinematic_CorePop
    }
}
