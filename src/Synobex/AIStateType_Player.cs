/*
 * Names every state the player can be in, from menu and respawn states through moving, climbing,
 * swimming and being caught to deaths and animatics. Each alias shares its target's value, so a
 * state keyed by either spelling is the same state, and printing one, as the warning in
 * AIState.Exit does, may show either name.
 */
namespace Synobex
{
    /// <summary>
    /// The player's states. None (0) means no state. Where callers spell one state two ways, the
    /// second spelling is an alias with the same value.
    /// </summary>
    public enum AIStateType_Player
    {
        None,
        Void,
        Empty,
        Menu_Sleep,

        // Ground and air.
        Idle,
        Walk,
        Grounded_Walk = Walk,
        /// <summary>
        /// A member after an alias counts on from the alias's value: Run is Walk plus one, so 6,
        /// since None is 0 and Walk is 5.
        /// </summary>
        Run,
        Dance,
        Jump,
        Jumping = Jump,
        Freefall = Jump,
        Jump_Start = Jump,
        Falling,
        Fall = Falling,
        AirIdle = Falling,
        Glide = Falling,
        Jump_Land = Falling,
        /// <summary>
        /// Glide_From_Ledge is Falling plus one; the four aliases above it take no value of their
        /// own.
        /// </summary>
        Glide_From_Ledge,
        Grounded_Landing,
        Sliding,
        Slope = Sliding,
        StepOver,
        Helpless,
        EnteringLiana,
        EnteringPlaneRails,

        // Ladders, ledges, levers, pushing.
        Ladder_Grab,
        LadderGrab = Ladder_Grab,
        Ladder_Climb = Ladder_Grab,
        Ladder_Idle,
        LadderIdle = Ladder_Idle,
        Ladder = Ladder_Idle,
        ladder = Ladder_Idle,
        climb_Idle = Ladder_Idle,
        LedgeGrab,
        LedgeMove = LedgeGrab,
        Ledge_Idle,
        LedgeHang = Ledge_Idle,
        Ledge_Climb,
        LeverPull,
        Lever = LeverPull,
        PullPushLever = LeverPull,
        Push_Pull,
        PushPull = Push_Pull,

        // Water.
        Swim_Idle,
        Swim_Move,
        Swim_Dash,

        // Caught by creatures.
        Hurt,
        Stunned,
        MovingJumpingPivot,
        GrabbedByEel,
        PinnedInWater,
        BounceLow,
        Grabbed,

        // Deaths.
        GameOver_Fall,
        GameOver_FallThrough,
        GameOver_Ragdoll,
        GameOver_Pin,
        GameOver_LinePin,
        GameOver_Explosion,
        GameOver_Crunched,
        GameOver_Electricity,
        GameOver_Blue_Electricity,
        GameOver_MudFlats,
        GameOver_Disassemble,
        GameOver_FreeFall,
        GameOver_FreeFall_Forever,
        GameOver_Glued,
        GameOver_Lava,
        GameOver_Mega_Dematerialize,
        GameOver_Laser,
        GameOver_Lighthouse,
        GameOver_Bomb,
        GameOver_Panic,
        GameOver_Surprised,
        DeathByFish,

        // Animatics.
        Animatic_PodCrash,
        Animatic_ToBeContinued,
        Animatic_EndGame,
        Animatic_EndGame_FBX
    }
}
