namespace Synobex
{
    /// <summary>
    /// The acts in play order. Act1 and HatcheriaD are other names of _1.
    /// </summary>
    public enum Act
    {
        _1, _2, _3,
        Act1 = _1, Act2 = _2, Act3 = _3,
        HatcheriaD = _1
    }
}
