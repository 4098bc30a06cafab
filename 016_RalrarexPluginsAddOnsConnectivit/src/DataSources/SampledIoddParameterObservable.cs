/*
 * Republishes a sensor variable's latest value on a fixed timer rather than on each change. The
 * constructor reads the current value, asks the cyclic update switch for updates every 1000 ms,
 * and starts a 100 ms timer. Changes arriving through the base class only overwrite the cached
 * value, and each timer tick pushes that value to subscribers. Dispose stops the cyclic update
 * with its stored token before ending the timer and the base subject.
 */
using System;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Signals;
using System.Reactive.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <inheritdoc />
    public class SampledIoddParameterObservable<T> : IoddParameterObservable<T>, ISampledObservable<Sample<T>>
    {
        private const int PostIntervalInMs = 100;

        private readonly ICyclicUpdateSwitch _cyclicUpdateSwitch;
        private readonly IUpdateToken _cyclicUpdateToken;
        private readonly IDisposable _interval;
        private T _currentValue;

        /// <inheritdoc/>
        public TimeSpan SamplingInterval { get; } = TimeSpan.FromMilliseconds(1000);

        /// <inheritdoc />
        public SampledIoddParameterObservable(ISensorVariable variable, ICyclicUpdateSwitch cyclicUpdateSwitch)
            : base(variable)
        {
            _cyclicUpdateSwitch = cyclicUpdateSwitch;
            // Seeding the cache here means ticks that come before any change emit the variable's
            // current value rather than default(T).
            _currentValue = GetValue();
            _cyclicUpdateToken = _cyclicUpdateSwitch.StartCyclicUpdate(SamplingInterval);
            _interval = Observable.Interval(TimeSpan.FromMilliseconds(PostIntervalInMs)).Subscribe(t => OnInterval());
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            _cyclicUpdateSwitch.StopCyclicUpdate(_cyclicUpdateToken);
            _interval.Dispose();
            base.Dispose();
        }

        /// <inheritdoc />
        protected override void HandleNewValue(T newValue)
        {
            // Replaces the base behaviour of publishing at once, so subscribers see new values
            // only on the next 100 ms tick.
            _currentValue = newValue;
        }

        private void OnInterval()
        {
            Subject.OnNext(new Sample<T>(_currentValue, DateTime.Now));
        }
    }
}
