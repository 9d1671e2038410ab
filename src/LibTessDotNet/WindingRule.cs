/*
 * Winding-number rules that decide which regions count as inside: even-odd, nonzero, positive,
 * negative, or absolute value two or more.
 */
namespace LibTessDotNet
{
    public enum WindingRule
    {
        EvenOdd,

        NonZero,

        Positive,

        Negative,

        AbsGeqTwo
    }
}
