/*
 * Wraps one numeric signal as a bindable title and a measurement text with a percentage unit. The
 * constructor subscribes to the signal's Signaled event, each event reformats MeasurementText, and
 * Dispose removes the subscription.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.RightPane.ReflectorAmplitudeViewModel
{
    public class ReflectorAmplitudeViewModel : Screen, IDisposable
    {
        private readonly INumericSignal _measurementSignal;
        private string _measurementText = $"---{(UnitText)}";
        private string _title;

        public ReflectorAmplitudeViewModel(INumericSignal signal, string title)
        {
            Title = title;
            _measurementSignal = signal;
            // Through this handler the signal holds a reference to this view model until Dispose
            // runs.
            _measurementSignal.Signaled += MeasurementSignal_Signaled;
        }

        private static string UnitText => Unit.Percentage.GetDescription();

        public string MeasurementText
        {
            get => _measurementText;
            // Caliburn.Micro's Set stores the value and raises a property-changed notification, so
            // bound views refresh.
            set => Set(ref _measurementText, value);
        }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public void Dispose()
        {
            _measurementSignal.Signaled -= MeasurementSignal_Signaled;
        }

        private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            // A NaN scaled value shows the dashes placeholder; otherwise the value is formatted
            // with ToNumberString(1), and the unit is appended after a space.
            var result = double.IsNaN(e.ScaledValue) ? "---" : e.ScaledValue.ToNumberString(1)!;
            MeasurementText = $"{result} {UnitText}";
        }
    }
}
