/*
 * How an achievement progresses: a plain unlock, or an integer or float increase.
 */
namespace Synobex
{
    public enum AchievementType
    {
        None,
        Unlock,
        IncreaseInt,
        IncreaseFloat
    }
}
