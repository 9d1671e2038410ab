/*
 * Three sets of four blend modes, so Additive2 has value 6, followed by ground and vertex-unlit
 * types.
 */
namespace PrisaRia
{
    public enum MaterialType
    {
        Unlit1, Alpha1, Additive1, Multiply1,
        Unlit2, Alpha2, Additive2, Multiply2,
        Unlit3, Alpha3, Additive3, Multiply3,
        Ground,
        EdGround,
        VertexUnlit
    };
}
