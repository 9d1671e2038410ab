/*
 * Easing choices: none, linear, ease in, ease out, ease in-out, or Boing.
 */
namespace Synobex
{
    public enum EaseType
    {
        None,
        Linear,
        EaseInOut,
        EaseIn,
        EaseOut,
        Boing
    }
}
