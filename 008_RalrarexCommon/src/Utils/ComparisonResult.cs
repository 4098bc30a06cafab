/*
 * Comparison outcome whose values follow the -1, 0 and 1 sign convention of compare results.
 */
namespace Ralrarex.Common.Utils
{
    public enum ComparisonResult
    {
        Smaller = -1,
        Equal = 0,
        Larger = 1
    }
}
