/*
 * Turns distance signal events into display text for the measurement readout. The constructor
 * subscribes to the device model's distance signal. Each value event rewrites MeasurementText, and
 * each base-signal change refreshes SelectedDetectionModeTitle from the signal's title. Setters go
 * through Caliburn.Micro's Set, so bound views receive property-change notifications. Dispose
 * detaches both handlers; until it is called, the signal's event lists keep a reference to this
 * instance.
 */
using System;
using Caliburn.Micro;
using System.CodeDom.Compiler;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.RightPane.MeasurementValue
{
    public class MeasurementValueViewModel : Screen, IDisposable
    {
        #region Fields

        private readonly INumericSignal _measurementSignal;
        /// <summary>
        /// This placeholder is shown until the first value arrives. It puts no space between the
        /// dashes and the unit, unlike the text built in MeasurementSignal_Signaled.
        /// </summary>
        private string _measurementText = $"---{UnitText}";
        private string _selectedDetectionModeTitle;

        #endregion

        #region Construction

        public MeasurementValueViewModel(IDeviceModel deviceModel)
        {
            _measurementSignal = deviceModel.GetSignal<DistanceValueSignal>();
            _measurementSignal.Signaled += MeasurementSignal_Signaled;
            _measurementSignal.BaseSignalChanged += MeasurementSignal_BaseSignalChanged;

            // Called here so the title is filled before any BaseSignalChanged event arrives.
            UpdateSignalTitle();
        }

        #endregion

        /// <summary>
        /// This is re-evaluated on each access and always describes Millimeter, whatever the signal
        /// reports.
        /// </summary>
        private static string UnitText => Unit.Millimeter.GetDescription();

        public string MeasurementText
        {
            get => _measurementText;
            set => Set(ref _measurementText, value);
        }

        public string SelectedDetectionModeTitle
        {
            get => _selectedDetectionModeTitle;
            set => Set(ref _selectedDetectionModeTitle, value);
        }

        public void Dispose()
        {
            // Both handlers must be removed to release the subscription that the constructor made.
            _measurementSignal.Signaled -= MeasurementSignal_Signaled;
            _measurementSignal.BaseSignalChanged -= MeasurementSignal_BaseSignalChanged;
        }

        private void UpdateSignalTitle()
        {
            // A null Title produces just ":", because string concatenation treats null as empty.
            SelectedDetectionModeTitle = _measurementSignal.Title + ":";
        }

        private void MeasurementSignal_BaseSignalChanged(object sender, EventArgs e)
        {
            UpdateSignalTitle();
        }

        private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            // NaN stands for no usable reading and is shown as dashes. Any other value is
            // formatted by CultureUtils.ToNumberString with arguments 3 and 15.
            string scaledDistance = double.IsNaN(e.ScaledValue)
                ? "---"
                : CultureUtils.ToNumberString(e.ScaledValue, 3, 15);

            // A space separates the number and the unit, so a valid reading is shown as the
            // formatted number, a space, then the Millimeter description.
            MeasurementText = $"{scaledDistance} {UnitText}";
        }
    }
}
