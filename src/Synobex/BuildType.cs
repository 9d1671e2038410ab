/*
 * Build variant: none, the final release, or one of two demo builds.
 */
namespace Synobex
{
    public enum BuildType
    {
        None,
        FINAL_RELEASE,
        DEMO,
        DEMO_NVDIA
    }
}
