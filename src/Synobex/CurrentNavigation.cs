/*
 * Internal navigation state. None is the tenth member with value 9, so a default value means
 * MainMenu.
 */
namespace Synobex
{
    enum CurrentNavigation
    {
        MainMenu,
        Game,
        Store,
        Loading,
        GameMenu,
        WaitingForAnimation,
        Menu_ReplayChapter,
        Menu_Settings,
        PressStart,
        None,
        GameRespawn,
        Menu_SelectCheckpoint,
        ConfirmNewGame
    };
}
