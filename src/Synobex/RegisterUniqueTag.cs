namespace Synobex
{
    /// <summary>
    /// Unique scene objects, found through GoRegistry. Callers name the player and the game
    /// camera several ways; those spellings are aliases of one value. The cinematic camera is the
    /// game camera: a cutscene shakes the camera that shows it, and none switches cameras.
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
        CinematicCamera = GameCamera,
        AnimaticManager,
        VideoPlayerManager
    }
}
