namespace Synobex
{
    /// <summary>
    /// The direction the input axes point to, the larger axis winning; None when both are at rest.
    /// </summary>
    public enum InputDirection
    {
        None, Up, Down, Left, Right
    }
}
