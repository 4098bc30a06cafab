/*
 * A signal selection that carries only metadata: its signal is the default of TSignal, it is never
 * active, and its priority is int.MaxValue. The metadata sequence is copied into an array once, at
 * construction.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.SensorPlugin.Utils;

public class NullSignalSelection<TSignal> : ISignalSelection<TSignal> where TSignal : ISignal
{
    public NullSignalSelection(params IEnumerable<IMetaData> metaData)
    {
        MetaData = metaData.ToArray();
    }

    public TSignal Signal { get; } = default(TSignal);
    public int Priority { get; } = int.MaxValue;
    public bool SignalIsActive { get; } = false;
    public ICollection<IMetaData> MetaData { get; }
}
