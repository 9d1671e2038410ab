/*
 * Menu states, from the start screen through the main menu, replay, checkpoints, settings,
 * credits, in-game and loading.
 */
namespace Synobex
{
    public enum MenuStatesType
    {
        None,
        Start,
        MainMenu,
        Replay,
        SelectCheckpoint,
        Settings,
        Credit,
        InGame,
        BackPack,
        GameMenu,
        Loading,
        ConfirmNewGame
    }
}
