namespace Synobex
{
    /// <summary>
    /// How levels are loaded on this machine: streamed, the current level and its neighbour.
    /// </summary>
    public static class SystemSpecs
    {
        internal static LoadType GetLoadType()
        {
            return LoadType.Stream;
        }
    }
}
