using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// The raw process data of a port ("PDI" in, "PDO" out), fed by the process data source on the
    /// given scheduler. The signals of single data items are derived from it.
    /// </summary>
    public class ProcessDataSignal : Signal<ProcessData>, IDisposable
    {
        private readonly IDisposable _subscription;

        public ProcessDataSignal(string id, string name, ISignalSource source,
            IObservable<Sample<ProcessData>> processDataSource, IScheduler scheduler)
            : base(id, name, source)
        {
            IsActive = true;
            var samples = scheduler == null ? processDataSource : processDataSource.ObserveOn(scheduler);
            _subscription = samples.Subscribe(OnNextValue);
        }

        public void Dispose()
        {
            _subscription.Dispose();
        }
    }
}
