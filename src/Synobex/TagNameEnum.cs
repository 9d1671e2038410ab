namespace Synobex
{
    /// <summary>
    /// UNTAGGED is 0, so a default TagNameEnum value is UNTAGGED.
    /// </summary>
    public enum TagNameEnum
    {
        UNTAGGED,
        MOVABLE,
        GAMEOVER,
        PUZZLE
    }
}
