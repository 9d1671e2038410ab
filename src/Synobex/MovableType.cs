/*
 * None is value 0, the default of an unset field.
 */
namespace Synobex
{
    public enum MovableType
    {
        None, KinematicBox, Lift
    }
}
