/*
 * Delegate that returns the data object for a vertex at a position, given source data and weights.
 */
namespace LibTessDotNet
{
    public delegate object CombineCallback( Vec3 position, object[] data, float[] weights );
}
