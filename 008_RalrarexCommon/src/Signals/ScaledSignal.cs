using System;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// A numeric signal passed through a scaling function; the last raw value stays readable as
    /// UnscaledValue, and IsNaN tells whether the last scaled value was NaN.
    /// </summary>
    public class ScaledSignal<T> : Signal<double>, IDisposable
    {
        private readonly IDisposable _subscription;

        public ScaledSignal(string name, Signal<T> signal, Func<double, double> scale)
            : base(signal.Id, name, signal.Source, signal.MetaData)
        {
            IsActive = true;
            _subscription = signal.Subscribe(sample =>
            {
                UnscaledValue = Convert.ToDouble(sample.Value);
                var scaled = scale(UnscaledValue);
                IsNaN = double.IsNaN(scaled);
                OnNextValue(new Sample<double>(scaled, sample.AcquisitionTime));
            });
        }

        public double UnscaledValue { get; private set; } = double.NaN;

        public bool IsNaN { get; private set; } = true;

        public void Dispose()
        {
            _subscription.Dispose();
        }
    }
}
