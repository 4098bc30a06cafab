/*
 * A selectable signal with a priority, an active flag and metadata.
 */
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.SensorPlugin.Utils;

public interface ISignalSelection<TSignal> : IHaveMetaData where TSignal : ISignal {
    TSignal Signal { get; }
    int Priority { get; }
    bool SignalIsActive { get; }
}
