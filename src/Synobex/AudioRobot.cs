/*
 * Names the robot's sounds; each value, converted to int, is the id AudioRegistry looks up under
 * SoundFx_Robot, so None is 0, FootStep_Metal 1 and GameOver_RobotExplosion 32.
 */
namespace Synobex
{
    /// <summary>
    /// The robot's sounds (category SoundFx_Robot). None (0) is no sound.
    /// </summary>
    public enum AudioRobot
    {
        None,
        /// <summary>
        /// Inserting or reordering a name shifts the ids of every name after it, so clips
        /// registered under those ids would answer to different names.
        /// </summary>
        FootStep_Metal,
        FootStep_Organic,
        FootStep_Goo,
        Step_03_03_Robot_S_Land_Dirt_Var_A,
        Step_03_04_Robot_S_Land_Dirt_Var_A,
        Step_03_14_Robot_S_Land_Metal_Var_A,
        Step_09_04_Robot_S_Jump_Dirt_Var_A,
        Step_09_05_Robot_S_Jump_Metal_Var_A,
        Step_12_04_Robot_M_Move_Earth_01_S,
        Shunk_Small,
        Shunk_Large,
        Collide_Metal1,
        Collide_Metal2,
        Collide_Organic,
        Collide_Organic_Heavy,
        Collide_Core,
        Gooped_Whoosh,
        Grunt_HeavyGruntY,
        V3_RollOnSlope,
        V3_Dive_Swim,
        V3_Run_Metal,
        Voc_V3_Curious,
        Voc_V3_NotAfraid,
        electric_eel_swim_fast_loop,
        rob_rolling_obstacle_activated,
        M07_HoloGramm_Sparks_Shorts,
        GameOver_RobotVox_Falling_Big,
        GameOver_RobotVox_Falling_Lava_InFire_Long,
        GameOver_RobotVox_LaserFire,
        GameOver_RobotDamage_Burning_03,
        GameOver_RobotElectricity_01,
        GameOver_RobotExplosion
    }
}
