/*
 * Contour point that pairs a position with an arbitrary data object.
 */
namespace LibTessDotNet
{
    public struct ContourVertex
    {
        public Vec3 Position;

        public object Data;
    }
}
