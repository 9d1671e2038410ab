namespace Synobex
{
    /// <summary>
    /// The checkpoints of a level in play order, from 0, up to the largest checkpoint count of a
    /// level. Level0 and One are other names of _1.
    /// </summary>
    public enum Zone
    {
        _1, _2, _3, _4, _5, _6, _7, _8, _9, _10, _11, _12, _13, _14, _15, _16, _17, _18, _19,
        Level0 = _1, One = _1
    }
}
