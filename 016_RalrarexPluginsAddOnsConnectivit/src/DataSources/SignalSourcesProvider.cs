/*
 * Splits a sensor's signals into single sources and input/output pairs. Every signal is wrapped in
 * a SignalContentSource. One pair joins the first process-data-out signal with the process-data
 * signal whose Id is "PDO". Each writable signal is then paired with the signal whose Id matches
 * its ActualValueSignalId. The result holds the wrapped signals, minus any that match a pair
 * entry, and the pairs.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Signals;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// Provides the signal sources for a sensor.
    /// </summary>
    public class SignalSourcesProvider : ISignalSourcesProvider
    {
        /// <inheritdoc />
        public SignalSources GetSignalSources(IIoLinkSensor sensor)
        {
            var signalSources = sensor.GetSignals()
                                      .Select(s => new SignalContentSource(s))
                                      .ToArray();

            var writablePDOSources = signalSources.Select(v => v.Signal)
                                                  .OfType<IWritableIoLinkSignal>();

            var signalPairs = new List<ISignalContentSource>();
            var pdOut = signalSources.FirstOrDefault(x => x.Signal is ProcessDataOutSignal)?.Signal;
            // Either lookup yields null when no signal matches, and the first pair is added even
            // then.
            var processData = signalSources.FirstOrDefault(x => x.Signal is ProcessDataSignal && x.Signal.Id == "PDO")?.Signal;
            signalPairs.Add(new SignalContentSource(new SignalPair(processData, pdOut)));

            foreach (var pdo in writablePDOSources)
            {
                // A null ActualValueSignalId, or no signal with that Id, leaves the pair's input
                // side null.
                var input = pdo.ActualValueSignalId == null
                    ? null
                    : signalSources.FirstOrDefault(x => x.Signal.Id == pdo.ActualValueSignalId)?.Signal;
                signalPairs.Add(new SignalContentSource(new SignalPair(input, pdo)));
            }

            var remainingInputs = signalPairs.Where(x => x.Signal is SignalPair pair && pair.InputSignal != null);
            var remainingOutputs = signalPairs.Where(x => x.Signal is SignalPair pair && pair.OutputSignal != null);
            var pairSignalIds = signalPairs.ToArray();
            // Except compares by the wrappers' equality, so which single sources are dropped
            // depends on how SignalContentSource and SignalPair define it.
            return new SignalSources(signalSources.Except(pairSignalIds)
                                                  .Except(remainingOutputs)
                                                  .Except(remainingInputs)
                                                  .ToArray(),
                pairSignalIds);
        }
    }
}
