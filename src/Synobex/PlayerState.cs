namespace Synobex
{
    /// <summary>
    /// Older name of a player state, kept by the eel; it is the id of the player state.
    /// </summary>
    public enum PlayerState
    {
        ElectricShock = AIStateType_Player.GameOver_Electricity
    }
}
