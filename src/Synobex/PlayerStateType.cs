namespace Synobex
{
    /// <summary>
    /// Older names of player states, kept by some callers; each is the id of the player state.
    /// </summary>
    public enum PlayerStateType
    {
        BounceLow = AIStateType_Player.BounceLow,
        Dead_Electrocuted = AIStateType_Player.GameOver_Electricity
    }
}
