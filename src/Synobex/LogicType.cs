/*
 * How several conditions combine: any true or all true. None means unset.
 */
namespace Synobex
{
    public enum LogicType
    {
        None,
        AnyTrue,
        AllTrue
    }
}
