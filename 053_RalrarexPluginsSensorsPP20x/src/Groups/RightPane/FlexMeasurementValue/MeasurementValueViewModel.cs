/*
 * Shows the latest value of the device's measurement signal as text with its unit, and offers that
 * text for parameter export. The constructor gets the measurement signal and the pressure range
 * parameter, subscribes to the signal, and shows a placeholder. Each Signaled event refreshes the
 * unit text, then shows either the placeholder (for NaN) or the mapped and formatted value
 * followed by the unit. Dispose removes the subscription.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PP20x.Parameters;
using Ralrarex.Plugins.Sensors.PP20x.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.RightPane.FlexMeasurementValue
{
    /// <summary>
    /// MeasurementValueViewModel.
    /// </summary>
    public class MeasurementValueViewModel : Screen, IDisposable, IHaveParameterExportInfo
    {
        /// <summary>
        /// Placeholder shown before the first signal event and whenever the signal delivers NaN, so
        /// ExportableDisplayValue returns it in those cases too.
        /// </summary>
        private readonly string _measurementDefaultText = "---";
        private readonly INumericSignal _measurementSignal;
        private readonly PressureRangeParameter _pressureRangeParam;
        private string _measurementText;
        private string _unitText;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementValueViewModel" /> class.
        /// </summary>
        /// <param name="deviceModel">DeviceModel.</param>
        public MeasurementValueViewModel(IDeviceModel deviceModel)
        {
            this._measurementSignal = deviceModel.GetSignal<MeasurementValueSignal>();
            this._pressureRangeParam = deviceModel.GetParameter<PressureRangeParameter>();

            // From here the signal holds a reference to this view model until Dispose removes the
            // handler.
            this._measurementSignal.Signaled += this.MeasurementSignal_Signaled;

            // Assigned through the property so a change notification fires; UnitText stays null
            // until the first Signaled event.
            this.MeasurementText = this._measurementDefaultText;
        }

        /// <summary>
        /// Gets measurement text.
        /// </summary>
        public string MeasurementText
        {
            get => this._measurementText;
            // Caliburn's Set stores the value and raises PropertyChanged only when the new value
            // differs from the old one.
            set => this.Set(ref this._measurementText, value);
        }

        /// <summary>
        /// Gets unit text.
        /// </summary>
        public string UnitText
        {
            get => this._unitText;
            set => this.Set(ref this._unitText, value);
        }

        /// <inheritdoc />
        public bool CanBeExported => true;

        /// <inheritdoc />
        public string ExportableDisplayName => GroupTitles.Measurement;

        /// <inheritdoc />
        public string ExportableDisplayValue => this.MeasurementText;

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            this._measurementSignal.Signaled -= this.MeasurementSignal_Signaled;
        }

        /// <summary>
        /// MapInternalValueToDisplay.
        /// </summary>
        /// <param name="currentValue">currentValue.</param>
        /// <returns>string.</returns>
        public string MapInternalValueToDisplay(double currentValue)
        {
            // The value goes through MapValueToUiLimiterRange with the pressure range's
            // ProvidedUiParameter, and the result is formatted by ToNumberString with argument 4;
            // no unit is appended here.
            return Pp20InterpreterFunctions.MapValueToUiLimiterRange(this._pressureRangeParam.ProvidedUiParameter, currentValue).ToNumberString(4);
        }

        private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            // The unit is read again on every event, so a changed signal unit shows up with the
            // next value; it is set first because MeasurementText concatenates UnitText.
            this.UnitText = this._measurementSignal.Unit.GetDescription();
            // NaN shows the bare placeholder without a unit; any other value shows as the mapped
            // number, a space and the unit.
            this.MeasurementText = double.IsNaN(e.ScaledValue)
                ? this._measurementDefaultText
                : this.MapInternalValueToDisplay(e.ScaledValue) + " " + this.UnitText;
        }
    }
}
