/*
 * Easing curves: an instant step, linear, sine, and polynomials of degree two to five.
 */
namespace PrisaRia
{
    public enum EasingType
    {
        Step,
        Linear,
        Sine,
        Quadratic,
        Cubic,
        Quartic,
        Quintic,
    };
}
