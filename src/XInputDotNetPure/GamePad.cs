using UnityEngine;

namespace XInputDotNetPure
{
    public enum GamePadDeadZone
    {
        Circular,
        IndependentAxes,
        None
    }

    public enum ButtonState
    {
        Pressed, // The key is pressed.
        Released, // The key is released.
    };

    /// <summary>
    /// Values are explicit 0 to 3, so casting a zero-based int index maps directly.
    /// </summary>
    public enum PlayerIndex
    {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3
    }
}
