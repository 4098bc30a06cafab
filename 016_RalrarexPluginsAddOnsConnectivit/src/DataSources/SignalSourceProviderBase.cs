using System;
using System.Reactive.Concurrency;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// A signal sources provider for the sensors of type TSensor; its sources sample on the
    /// scheduler it is given.
    /// </summary>
    public abstract class SignalSourceProviderBase<TSensor> : ISignalSourcesProvider where TSensor : ISensor
    {
        protected readonly IScheduler _scheduler;

        protected SignalSourceProviderBase(IScheduler scheduler)
        {
            _scheduler = scheduler;
        }

        public Type SensorType => typeof(TSensor);

        public abstract SignalSources GetSignalSources(ISensor sensor);
    }
}
