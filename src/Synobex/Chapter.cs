namespace Synobex
{
    /// <summary>
    /// The chapters of an act in play order. Chapter1 and SlaveryGrotto are other names of _1.
    /// </summary>
    public enum Chapter
    {
        _1, _2, _3, _4, _5,
        Chapter1 = _1, Chapter2 = _2, Chapter3 = _3, Chapter4 = _4, Chapter5 = _5,
        SlaveryGrotto = _1
    }
}
