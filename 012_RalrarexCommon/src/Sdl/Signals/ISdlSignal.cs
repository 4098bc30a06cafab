/*
 * Signal contract with an Update step, plus a factory that builds signals from sensor variables
 * and a signal source.
 */
namespace Ralrarex.Common.Sdl.Signals;

using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Signals;
using System.Collections.Generic;

public interface ISdlSignal : ISignal
{
    void Update();
}

public interface ISdlSignalsFactory
{
    IEnumerable<ISignal> Create(IEnumerable<ISensorVariable> variables, ISignalSource signalSource);
}
