/*
 * Turns every signal the sensor reports into a signal content source on the "Signals" branch,
 * using the base provider's scheduler, and returns them with the second collection left empty.
 */
using System.Reactive.Concurrency;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.J1939
{
    public class DbcSignalSourcesProvider(IScheduler scheduler) : SignalSourceProviderBase<IJ1939Device>(scheduler)
    {
        public override SignalSources GetSignalSources(ISensor sensor)
        {
            var signalSources = sensor.GetSignals().Select(s => new SignalContentSource(s, _scheduler)
            {
                Branch = "Signals",
            }).ToArray();
            return new SignalSources(signalSources, Enumerable.Empty<ISignalContentSource>().ToArray());
        }
    }
}
