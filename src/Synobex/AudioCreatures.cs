/*
 * Lists the creature sounds, from beetles and magnets to scrappers, spiders and the eel; a sound's
 * integer value is the id its AudioClipData carries.
 */
namespace Synobex
{
    /// <summary>
    /// Creature sounds (category SoundFx_Creatures). None (0) is no sound.
    /// </summary>
    public enum AudioCreatures
    {
        /// <summary>
        /// None must stay first so that 0 means no sound; members added only at the end leave every
        /// other value as it is.
        /// </summary>
        None,
        cre_beetle,
        cre_beetle_atk,
        cre_beetle_atk_start,
        cre_mole_beetle_attack,
        Block_Attack,
        Block_Blow,
        Magnet_Spawn,
        Magnet_Drift,
        Magnet_Capture,
        Magnet_Despawn,
        Scrapper_Attack,
        Scrapper_Attack_Launcher,
        Scrapper_Burnt,
        Scrapper_ComeBack,
        Scrapper_Zap,
        Scrapper_Zap_Looped,
        Swamp_Spider_Idle,
        Swamp_Spider_Stab,
        Sweep_Elec_Eel_Swim_10_Loop,
        WaterSpiderChew,
        WaterSpiderDive,
        WaterSpiderDiveFail
    }
}
