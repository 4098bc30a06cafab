/*
 * Identified, named source that lists the signals it provides.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Signals
{
    public interface ISignalSource
    {
        string Id { get; }
        string Name { get; }
        IEnumerable<ISignal> GetSignals();
    }
}
