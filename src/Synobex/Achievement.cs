/*
 * Achievement identifiers. NONE is zero and the ACH_ entries count up from 1 in order, so
 * inserting one shifts every later value.
 */
namespace Synobex
{
    public enum Achievement
    {
        NONE,

        ACH_WRECKAGE,
        ACH_SPIDERBOT,
        ACH_SHOCKTHERAPY,
        ACH_JUMPSFORFUN,
        ACH_BOTTOMOFTHEPOOL,
        ACH_LIGHTNINGFROMABOVE,
        ACH_RUNNINGINTOWALLS,
        ACH_ENDOFTHETUNNEL,
        ACH_SECRETPIPE,
        ACH_LASERDEATH,
        ACH_LAVAFOREVER,
        ACH_ENERGYROOM,
        ACH_BOOGIETIME,
        ACH_THEEND
    }
}
