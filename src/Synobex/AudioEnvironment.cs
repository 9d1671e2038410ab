namespace Synobex
{
    /// <summary>
    /// Sounds of the surroundings (category SoundFx_Environment). None (0) is no sound.
    /// </summary>
    public enum AudioEnvironment
    {
        None,
        AudioLogTrigger,
        Switch_Lever,
        LightHouse_PulseLoop_01,
        LightHouse_Beam_01,
        TRAP_Lighthouse_Strike_01,
        T09_LinePin_Activation_Long,
        PowerCore_Loop_01,
        PowerCore_Loop_Off,
        PowerCore_Pulse_01,
        pillarsCrush_Explosion,
        lava_temple_puzzle_slider,
        lava_temple_puzzle_slider_alarm
    }
}
