namespace Synobex
{
    /// <summary>
    /// What a hurt trigger does to the player: each value is the id of the game-over state it
    /// leads to.
    /// </summary>
    public enum AIStateType_PlayerHurt
    {
        HPin = AIStateType_Player.GameOver_Pin,
        HPin_MovingLine = AIStateType_Player.GameOver_LinePin,
        HExplode = AIStateType_Player.GameOver_Explosion,
        Ragdoll = AIStateType_Player.GameOver_Ragdoll,
        Crunch = AIStateType_Player.GameOver_Crunched,
        Electricity = AIStateType_Player.GameOver_Electricity,
        BlueElectricity = AIStateType_Player.GameOver_Blue_Electricity,
        MudFlat = AIStateType_Player.GameOver_MudFlats,
        Disassemble = AIStateType_Player.GameOver_Disassemble,
        SunRay = AIStateType_Player.GameOver_FreeFall,
        Nuke = AIStateType_Player.GameOver_FreeFall_Forever,
        Tar = AIStateType_Player.GameOver_Glued,
        Lava = AIStateType_Player.GameOver_Lava,
        Dematerialize = AIStateType_Player.GameOver_Mega_Dematerialize,
        Laser = AIStateType_Player.GameOver_Laser,
        Lighthouse = AIStateType_Player.GameOver_Lighthouse,
        BombSelfDestruct = AIStateType_Player.GameOver_Bomb
    }
}
