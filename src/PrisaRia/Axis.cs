/*
 * Internal selector for one of the three coordinate axes: X, Y or Z.
 */
namespace PrisaRia
{
    internal enum Axis
    {
        X, Y, Z
    }
}
