/*
 * Holds the state lists for five creature AIs, one enum each. Every list starts with None, so a
 * zero or default value means no state has been chosen yet.
 */
namespace Synobex
{
    public enum AIStateType_BabyBat
    {
        None, Sleep, WakeUp, Fly, PrepareAttack, Attack, Die
    }

    public enum AIStateType_BeetleRock
    {
        None, Idle, Attack, MoveOnPath
    }

    public enum AIStateType_Eel
    {
        None, Swim, Attack, Turn
    }

    public enum AIStateType_Scrapper
    {
        None, Hidden, A_Idle, A_Attack, A_Electrocuted, B_Idle, B_Attack, B_Electrocuted, B_Shocked, C_Attack, B_Land
    }

    public enum AIStateType_WaterSpider
    {
        None, Idle, Attack, AttackFailed, AttackSuccess, Chew, GoBackToIdle
    }
}
