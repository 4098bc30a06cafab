/*
 * Writable signal contract that gives the id of the signal holding its actual value.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    public interface IWritableSignal : ISignal, IHaveMetaData, IHaveIsActiveState
    {
        string ActualValueSignalId { get; }
    }
}
