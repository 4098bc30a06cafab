using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// Base signal contract: id, name, value type, validity flag and owning source, plus metadata
    /// and active state.
    /// </summary>
    public interface ISignal : IHaveMetaData, IHaveIsActiveState
    {
        string Id { get; }
        Type SignalType { get; }
        string Name { get; }
        bool IsValid { get; }
        ISignalSource Source { get; }
    }
}
