using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Ralrarex.Common.Signals;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// The samples of a signal as values of type TContent, converted where the signal's own type
    /// differs, and the latest of them. With a sampling interval, the latest sample is posted once
    /// an interval (on the scheduler) rather than as each one comes.
    /// </summary>
    public class SignalObservable<TContent> : ISampledObservable<Sample<TContent>>, IDisposable
    {
        private readonly BehaviorSubject<Sample<TContent>> _latest = new BehaviorSubject<Sample<TContent>>(null);
        private readonly IObservable<Sample<TContent>> _samples;
        private readonly IDisposable _subscription;

        public SignalObservable(ISignal signal, TimeSpan samplingInterval, IScheduler scheduler)
        {
            SamplingInterval = samplingInterval;
            _subscription = SignalSamples(signal).Subscribe(_latest);
            var samples = _latest.Where(sample => sample != null);
            _samples = samplingInterval > TimeSpan.Zero
                ? samples.Sample(samplingInterval, scheduler ?? DefaultScheduler.Instance)
                : samples;
        }

        public TimeSpan SamplingInterval { get; }

        public Sample<TContent> GetCurrent()
        {
            return _latest.Value;
        }

        public IDisposable Subscribe(IObserver<Sample<TContent>> observer)
        {
            return _samples.Subscribe(observer);
        }

        public void Dispose()
        {
            _subscription.Dispose();
            _latest.Dispose();
        }

        private static IObservable<Sample<TContent>> SignalSamples(ISignal signal)
        {
            if (signal is IObservable<Sample<TContent>> samples)
            {
                return samples;
            }

            // The signal's own sample type, found through its value type (ISignal<T>).
            var convert = typeof(SignalObservable<TContent>).GetMethod(nameof(Convert), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .MakeGenericMethod(signal.SignalType);
            return (IObservable<Sample<TContent>>)convert.Invoke(null, new object[] { signal });
        }

        private static IObservable<Sample<TContent>> Convert<TValue>(ISignal signal)
        {
            return ((IObservable<Sample<TValue>>)signal).Select(sample => new Sample<TContent>(ConvertValue(sample.Value), sample.AcquisitionTime));
        }

        private static TContent ConvertValue(object value)
        {
            if (value is TContent content || value == null)
            {
                return (TContent)value;
            }

            var type = Nullable.GetUnderlyingType(typeof(TContent)) ?? typeof(TContent);
            return (TContent)System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
