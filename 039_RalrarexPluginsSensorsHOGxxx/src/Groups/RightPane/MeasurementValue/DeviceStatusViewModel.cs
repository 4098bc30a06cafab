/*
 * Presents a status parameter as a titled line of text that reads either an OK message or the
 * error code, and refreshes it on each value change until disposed.
 */
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;
using Caliburn.Micro;
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane.MeasurementValue
{
    public class DeviceStatusViewModel : Screen, IDisposable
    {
        private readonly IStatusParameter _outputStatusParameter;
        private string _title;
        private string _valueText;
        public DeviceStatusViewModel(IStatusParameter outputStatusParameter)
        {
            _outputStatusParameter = outputStatusParameter;
            // The title is read once here, with a colon appended.
            _title = _outputStatusParameter.Title + ":";
            
            _outputStatusParameter.ValueChanged += StatusParameter_ValueChanged;
            // Fills ValueText at once, so the view shows the current status before any change
            // event arrives.
            SetValues();
        }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public string ValueText
        {
            get => _valueText;
            set => Set(ref _valueText, value);
        }

        public void Dispose()
        {
            if (_outputStatusParameter != null)
            {
                _outputStatusParameter.ValueChanged -= StatusParameter_ValueChanged;
            }
        }

        private void SetValues()
        {
            // Zero means OK; any other value is shown with its code, for example 5 becomes "Error
            // (5)".
            ValueText = _outputStatusParameter.Value == 0
                ? "Device is OK"
                : $"Error ({_outputStatusParameter.Value})";
        }
        private void StatusParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            SetValues();
        }
    }
}
