namespace Synobex
{
    /// <summary>
    /// How a tween or flip-book runs: Once (0) plays a single pass, Bounce goes back and forth,
    /// BounceLoop restarts from the beginning.
    /// </summary>
    public enum MovementType
    {
        Once, Bounce, BounceLoop
    }
}
