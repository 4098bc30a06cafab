/*
 * Builds the signal sources for an IO-Link sensor. It wraps every signal, then forms input/output
 * pairs: one pair for the process-data signals and one for each writable signal. The pairs are
 * returned as the second collection. The first collection holds the wrapped signals that are not
 * part of any pair; EdsMenuTreeSourceCollection reads this slot as InputSignals.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Signals;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.IoLink
{
    public class IoddSignalSourcesProvider : SignalSourceProviderBase<IIoLinkSensor>
    {
        public IoddSignalSourcesProvider(IScheduler scheduler) : base(scheduler) { }

        public override SignalSources GetSignalSources(Common.Devices.ISensor sensor)
        {
            var allSignals = sensor.GetSignals()
                .Select(s => new SignalContentSource(s, _scheduler)).ToArray();

            var outputSignals = allSignals.Select(v => v.Signal).OfType<IWritableSignal>().ToArray();

            var signals = new List<ISignalContentSource>();

            // Both lookups take the first match and yield null when nothing matches. The combined
            // process-data pair is still added in that case.
            var processDataOutSignal = allSignals.FirstOrDefault(x => x.Signal is ProcessDataOutSignal)?.Signal;
            var processDataIn = allSignals.FirstOrDefault(x => x.Signal is ProcessDataSignal && x.Signal.Id == "PDO")?.Signal;
            signals.Add(new SignalContentSource(new SignalPair(processDataIn, processDataOutSignal), _scheduler));

            foreach (var pdo in outputSignals)
            {
                // A writable signal is paired with the signal whose Id equals its
                // ActualValueSignalId. It has no input partner when that Id is null or no signal
                // matches.
                var inputSignal = pdo.ActualValueSignalId == null
                    ? null
                    : allSignals.FirstOrDefault(x => x.Signal.Id == pdo.ActualValueSignalId)?.Signal;

                signals.Add(new SignalContentSource(new SignalPair(inputSignal, (ISignal)pdo), _scheduler));
            }

            // These queries are lazy and are only evaluated inside the Except chain below.
            var inputSignalesSources = signals.Where(x => (x.Signal as SignalPair)?.InputSignal != null);
            var outputSignalesSources = signals.Where(x => (x.Signal as SignalPair)?.OutputSignal != null);

            var sourcesArray = signals.ToArray();
            var pairedSignals = signals.Select(x => x.Signal).OfType<SignalPair>()
                .SelectMany(p => new ISignal[] { p.InputSignal, p.OutputSignal })
                .Where(s => s != null).ToList();
            // Excluding the pair sources from the wrapped signals removes nothing unless equality
            // matches across the two kinds, so the diagnostic list also drops every wrapped
            // signal that is already part of a pair.
            var diagInputSources = allSignals.Except(sourcesArray).Except(outputSignalesSources).Except(inputSignalesSources)
                .Where(x => !pairedSignals.Contains(x.Signal)).ToArray();

            return new SignalSources(diagInputSources, sourcesArray);
        }
    }
}
