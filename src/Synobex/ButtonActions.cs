/*
 * Actions a menu button can trigger, such as starting or resuming a game, opening submenus,
 * loading checkpoints, respawning or quitting. None means no action.
 */
namespace Synobex
{
    public enum ButtonActions
    {
        None,
        NewGame,
        ResumeGame,
        GoMenu_MainMenu,
        GoMenu_SelectChapter,
        GoMenu_Settings,
        ExitGame,
        ContinuePreviousGameSession,
        LoadCheckpoint,
        LoadCheckpoint_MainButton,
        Respawn,
        GoMenu_AudioLogs,
        GoMenu_SelectCheckpoint,
        GoMainMenuFromSubMenu,
        GoMenu_ConfirmNewGame
    }
}
