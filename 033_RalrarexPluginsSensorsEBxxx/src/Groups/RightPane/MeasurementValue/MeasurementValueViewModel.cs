/*
 * Shows one numeric device signal as titled text with a unit for UI binding. The constructor
 * subscribes to the signal's Signaled event, and each event formats the scaled value into
 * MeasurementText. Setters go through Caliburn's Set, so bound views are notified of changes.
 * Dispose detaches the handler so the signal stops updating this view model.
 */
using System;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.RightPane.MeasurementValue
{
    public class MeasurementValueViewModel : Caliburn.Micro.Screen, IDisposable
    {
        private readonly Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.INumericSignal _measurementSignal;
        private string _measurementText;
        private string _title;
        /// <summary>
        /// Stays None until the owner assigns a unit.
        /// </summary>
        private Common.Utils.Unit _unit = Common.Utils.Unit.None;

        public MeasurementValueViewModel(
            Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.INumericSignal measurementSignal,
            string title)
        {
            _title = title;
            _measurementSignal = measurementSignal;
            // This subscription lasts until Dispose; without that call the signal keeps calling
            // this instance.
            _measurementSignal.Signaled += MeasurementSignal_Signaled;
        }

        public string MeasurementText
        {
            get => _measurementText;
            set => Set(ref _measurementText, value);
        }

        public Common.Utils.Unit Unit
        {
            get => _unit;
            set => Set(ref _unit, value);
        }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public void Dispose()
        {
            if (_measurementSignal != null)
                _measurementSignal.Signaled -= MeasurementSignal_Signaled;
        }

        private void MeasurementSignal_Signaled(object sender,
            Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignaledEventArgs e)
        {
            // Uses the event's scaled value, not a raw one, so the text follows the signal's own
            // scaling.
            MeasurementText = e.ScaledValue.ToNumberString();
        }
    }
}
