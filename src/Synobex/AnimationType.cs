/*
 * Numbers every animation clip with fixed values and is internal to its assembly. Movement and
 * interaction clips use 0 to 39, game-over clips start at 64, and scripted clips start at 100.
 * Because each value is written out, moving lines does not change any number, but editing a value
 * changes which clip a stored integer selects.
 */
namespace Synobex
{
    enum AnimationType
    {
        // Robot
        Idle = 0,
        Walk = 1,
        Run = 2,

        Robot_Slide_Left = 3,
        Robot_Slide_Right = 4,
        Soft_Land = 5,
        Hard_Land = 6,
        Soft_Land_Stumble = 7,
        Hard_Land_Stumble = 8,
        Jump = 9,
        Jump_InPlace = 10,
        Robot_Fall = 11,

        Handle_Idle = 12,
        Handle_Pull = 13,
        Handle_Push = 14,

        Ladder_Grab = 15,
        Ladder_Idle = 16,
        Ladder_Climb = 17,

        Swim_Idle = 18,
        Swim_Move = 19,

        Ledge_Grab = 20,
        Ledge_Idle = 21,
        Ledge_Climb = 22,

        Rope_Grab = 23,
        Rope_Idle = 24,
        Rope_Climb_Left = 25,
        Rope_Climb_Right = 26,

        Step_Over_Right = 27,
        Step_Over_Left = 28,

        /// <summary>
        /// The high handle variants at 29 to 31 mirror the base handle clips at 12 to 14, but they
        /// are not next to them in value.
        /// </summary>
        Handle_Idle_High = 29,
        Handle_Pull_High = 30,
        Handle_Push_High = 31,

                    
        Lever_Pull = 32,
        Helpless = 33,
        Rope_Grab_Left = 34,
        Rope_Grab_Right = 35,
        Swim_Dash = 36,

        Lever_Pull_Left = 37,
        Robot_Dancing = 38,
        Robot_Idle_Standing = 39,

        // Game Over Animations
        Robot_GameOver_MudFlats = 64,
        GameOver_Lava = 65,
        GameOver_Dematerialize = 66,
        GameOver_Laser = 67,
        GameOver_Bomb = 68,
        GameOver_Lighthouse = 69,

        // Scripted Animations
        Robot_Surprised = 100,
        Animatic_PodCrash = 101,
        Robot_Surprised_Left = 102
    }
}
