/*
 * Factory that creates a sequence of signals without taking any arguments.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Signals
{
    public interface IIoddSignalsFactory
    {
        IEnumerable<ISignal> Create();
    }
}
