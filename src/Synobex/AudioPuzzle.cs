namespace Synobex
{
    /// <summary>
    /// Puzzle sounds (category SoundFx_Puzzle). None (0) is no sound.
    /// </summary>
    public enum AudioPuzzle
    {
        None,
        Puzzle_AudioLogGetOne,
        cre_deep_fish_atk,
        PitcherPlant_BugCage,
        RockBeetle_Tentacle,
        RockBeetle_Eye,
        RockBeetle_EyeWall,
        Crash_Shake_Robots,
        lava_temple_puzzle_mover_sinking
    }
}
