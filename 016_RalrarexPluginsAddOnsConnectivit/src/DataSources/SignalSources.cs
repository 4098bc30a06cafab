using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// The signal sources of a sensor: those it reports (inputs) and those written to it, each paired
    /// with the signal that reports its actual value (outputs).
    /// </summary>
    public class SignalSources
    {
        public SignalSources(IList<ISignalContentSource> inputSignals, IList<ISignalContentSource> outputSignals)
        {
            InputSignals = inputSignals;
            OutputSignals = outputSignals;
        }

        public IList<ISignalContentSource> InputSignals { get; }

        public IList<ISignalContentSource> OutputSignals { get; }
    }
}
