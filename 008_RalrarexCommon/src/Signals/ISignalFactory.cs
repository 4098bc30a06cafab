/*
 * Assembly-internal factory that produces a sequence of ISignal instances in one call.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Signals
{
    internal interface ISignalFactory
    {
        IEnumerable<ISignal> Create();
    }
}
