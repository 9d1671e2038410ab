/*
 * Stat identifiers. NONE is 0, no name has value 1, and STAT_GAMEOVER starts at 2, so
 * STAT_DROWNEDINLAVA is 9.
 */
namespace Synobex
{
    public enum Stats
    {
        NONE,

        STAT_GAMEOVER = 2,
        STAT_NEWGAME,
        STAT_FINISHGAME,
        STAT_MUSHROOMSHOWERJUMPS,
        STAT_ELECTROCUTECRAPPER,
        STAT_KILLEDBYLIGHTHOUSE,
        STAT_DISINTEGRATEDBYLASER,
        STAT_DROWNEDINLAVA
    }
}
