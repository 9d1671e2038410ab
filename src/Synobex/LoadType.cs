/*
 * Loading strategy: stream, load and unload, load everything, or load only what is selected.
 */
namespace Synobex
{
    public enum LoadType
    {
        None,
        Stream,
        LoadUnload,
        LoadAll,
        OnlySelected
    }
}
