/*
 * Surface kinds for interaction sounds: soil, metal, damp or organic, or none.
 */
namespace Synobex
{
    public enum InteractionSoundType
    {
        None,
        Soil,
        Metal,
        Damp,
        Organic
    }
}
