namespace Synobex
{
    /// <summary>
    /// Game-wide switches, set by the menu and the settings, and the physics layers.
    /// </summary>
    public static class Globals
    {
        // Build and debug switches (MenuManager sets them from its build type).
        public static bool DEBUG_BUILD = false;
        public static bool DEBUG_KEYS = false;
        public static bool DEMO_BUILD = false;
        public static bool HasMainMenu = false;
        public static bool SKIP_ANIMATICS = false;
        public static bool SKIP_AUDIOLOGS = false;

        // Audio log settings (MySettings).
        public static bool AUDIOLOG_AUTOPLAY = true;
        public static bool AUDIOLOG_SUBTITLES = true;

        // Play state.
        public static bool SampleUserInput = true;
        public static bool CanOpenGameMenu = false;

        // Jump rules.
        public static bool UseJumpModifierOnSlope = true;
        public static bool UseSoftJump = false;

        // Layer numbers, as GameObject.layer holds them.
        public const int layer_Player = 8;
        public const int layer_Static = 9;
        public const int layer_Dynamic = 10;
        public const int layer_Ragdoll = 11;
        public const int layer_Blob = 12;
        public const int layer_Water = 4;

        // Layer masks, as the physics queries take them.
        public const int layerInt_Static = 1 << layer_Static;
        public const int layerInt_Dynamic = 1 << layer_Dynamic;
        public const int layerInt_Blob = 1 << layer_Blob;
        public const int layerInt_Water = 1 << layer_Water;
        public const int layerGroundScan = layerInt_Static | layerInt_Dynamic | layerInt_Blob;
    }
}
