namespace Synobex
{
    /// <summary>
    /// Older name of a player state, kept by the old claw sequence; it is the id of the player state.
    /// </summary>
    public enum BehaviourState
    {
        Grabbed = AIStateType_Player.Grabbed
    }
}
