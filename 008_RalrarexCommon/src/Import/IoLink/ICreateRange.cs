/*
 * Implemented by types that can build an IRange for value checks.
 */
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Import.IoLink
{
    public interface ICreateRange
    {
        IRange CreateRange();
    }
}
