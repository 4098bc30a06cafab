/*
 * Turns measurement signal events into a display string in micrometres. The constructor subscribes
 * to the measurement value signal and shows a placeholder, and each event then replaces the text.
 * Dispose must be called to detach the handler; until then the signal holds a reference to this
 * view model.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using System;

namespace Ralrarex.Plugins.Sensors.OGxxx.Groups.RightPane.MeasurementValue
{
    public class MeasurementValueViewModel : Screen, IDisposable
    {
        private readonly INumericSignal _measurementSignal;
        private string _measurementText;
        /// <summary>
        /// The placeholder is three dashes followed by the unit. It is shown before the first event
        /// arrives and whenever an event carries NaN.
        /// </summary>
        private readonly string _measurementDefaultText = $"--- {UnitText}";

        public MeasurementValueViewModel(IDeviceModel deviceModel)
        {
            _measurementSignal = deviceModel.GetSignal<MeasurementValueSignal>();
            _measurementSignal.Signaled += MeasurementSignal_Signaled;

            MeasurementText = _measurementDefaultText;
        }

        private static string UnitText => Unit.Micrometer.GetDescription();
        
        public string MeasurementText
        {
            get => _measurementText;
            // Caliburn.Micro's Set stores the value and raises property-change notification only
            // when the new value differs from the old one.
            set => Set(ref _measurementText, value);
        }

        public void Dispose()
        {
            _measurementSignal.Signaled -= MeasurementSignal_Signaled;
        }

        private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            // NaN reverts to the placeholder. Any other value is formatted by CultureUtils with
            // null and 15 as its extra arguments, and the unit text is then appended.
            MeasurementText = double.IsNaN(e.ScaledValue) 
                ? _measurementDefaultText 
                : $"{CultureUtils.ToNumberString(e.ScaledValue, null, 15)} {UnitText}";
        }
    }
}
