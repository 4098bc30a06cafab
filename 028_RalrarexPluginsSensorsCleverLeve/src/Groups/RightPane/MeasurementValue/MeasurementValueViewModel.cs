/*
 * Displays the latest scaled measurement as percentage text and offers it for parameter export
 * under the name "Value". The text is replaced on each Signaled event until Dispose detaches the
 * handler.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane.MeasurementValue
{
    public class MeasurementValueViewModel : Screen, IDisposable, IHaveParameterExportInfo
    {
        private readonly INumericSignal? _measurementSignal;
        /// <summary>
        /// Stays null until the first Signaled event when a signal was passed in.
        /// </summary>
        private string _measurementText;

        public MeasurementValueViewModel(INumericSignal? measurementSignal)
        {
            // Without a signal the text stays "N/A" and no handler is attached, so Dispose has
            // nothing to remove.
            if (measurementSignal is null)
            {
                MeasurementText = "N/A";
                return;
            }

            _measurementSignal = measurementSignal;
            _measurementSignal.Signaled += MeasurementSignal_Signaled;
        }

        public string MeasurementText
        {
            get => _measurementText;
            set => Set(ref _measurementText, value);
        }

        public bool CanBeExported => true;
        public string ExportableDisplayName => "Value";
        public string ExportableDisplayValue => MeasurementText;

        public void Dispose()
        {
            if (_measurementSignal is not null)
            {
                _measurementSignal.Signaled -= MeasurementSignal_Signaled;
            }
        }

        private void MeasurementSignal_Signaled(object? sender, NumericSignaledEventArgs e)
        {
            // N1 gives one decimal place, e.g. 42.36 becomes 42.4 before the " %" suffix; the
            // separators follow whatever culture CultureUtils applies.
            MeasurementText = CultureUtils.ToNumberString(e.ScaledValue, "N1") + " %";
        }
    }
}
