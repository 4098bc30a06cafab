/*
 * Shows the latest distance reading as text in centimeters. The constructor subscribes to the
 * model's DistanceValueSignal, and each Signaled event rewrites MeasurementText. Dispose removes
 * that handler.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.OM60.Groups.RightPane.MeasurementValue
{
    public class MeasurementValueViewModel : Screen, IDisposable
    {
        private readonly INumericSignal _measurementSignal;
        private string _measurementText;

        /// <summary>
        /// This field initializer runs before the constructor body and reads the static UnitText,
        /// so the placeholder is ready when first assigned.
        /// </summary>
        private readonly string _measurementDefaultText = "--- " + UnitText;
        public MeasurementValueViewModel(IDeviceModel deviceModel)
        {
            _measurementSignal = deviceModel.GetSignal<DistanceValueSignal>();
            _measurementSignal.Signaled += MeasurementSignal_Signaled;
            // Shows the placeholder until the first signal arrives.
            MeasurementText = _measurementDefaultText;
        }

        private static string UnitText => Unit.Centimeter.GetDescription();

        public string MeasurementText
        {
            get => _measurementText;
            // Caliburn's Set stores the value and raises the property-change notification the view
            // binds to.
            set => Set(ref _measurementText, value);
        }

        public void Dispose()
        {
            _measurementSignal.Signaled -= MeasurementSignal_Signaled;
        }

        private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            // A NaN scaled value falls back to the placeholder, so an invalid reading shows dashes
            // instead of "NaN".
            MeasurementText = double.IsNaN(e.ScaledValue) ? _measurementDefaultText : $"{e.ScaledValue.ToNumberString(3, 15)} {UnitText}";
        }
    }
}
