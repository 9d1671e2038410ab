namespace Synobex
{
    /// <summary>
    /// Unique scene objects, found through GoRegistry. Callers name the player and the game
    /// camera several ways; those spellings are aliases of one value.
    /// </summary>
    public enum RegisterUniqueTag
    {
        None,
        Player,
        player = Player,
        PLAYER_LOCAL = Player,
        MainCharacter = Player,
        PlayerController = Player,
        GameCamera,
        camera = GameCamera,
        MainCam = GameCamera,
        MAINCAMERA = GameCamera,
        CinematicCamera,
        AnimaticManager,
        VideoPlayerManager
    }
}
