using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// A signal written to the device (output) with the signal that reports its actual value
    /// (input); either may be missing. It is named after its output and shows its input.
    /// </summary>
    public class SignalPair : ISignal
    {
        public SignalPair(ISignal inputSignal, ISignal outputSignal)
        {
            InputSignal = inputSignal;
            OutputSignal = outputSignal;
            MetaData = (outputSignal ?? inputSignal)?.MetaData.ToList() ?? new List<IMetaData>();
        }

        public event EventHandler IsActiveChanged
        {
            add => Signals.ToList().ForEach(s => s.IsActiveChanged += value);
            remove => Signals.ToList().ForEach(s => s.IsActiveChanged -= value);
        }

        public ISignal InputSignal { get; }

        public ISignal OutputSignal { get; }

        public string Id => (OutputSignal ?? InputSignal)?.Id;

        public string Name => (OutputSignal ?? InputSignal)?.Name;

        public Type SignalType => (InputSignal ?? OutputSignal)?.SignalType;

        public bool IsValid => Signals.All(s => s.IsValid);

        public ISignalSource Source => (OutputSignal ?? InputSignal)?.Source;

        public ICollection<IMetaData> MetaData { get; }

        public bool IsActive => Signals.All(s => s.IsActive);

        private IEnumerable<ISignal> Signals => new[] { InputSignal, OutputSignal }.Where(s => s != null);
    }
}
