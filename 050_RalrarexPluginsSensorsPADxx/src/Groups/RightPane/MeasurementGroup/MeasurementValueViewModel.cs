/*
 * Turns two accumulated switch signals into bindable text. The constructor subscribes to both
 * Signaled events. Each handler formats the scaled value and writes it to its property through
 * Caliburn's Set, which raises PropertyChanged when the text changes. Dispose removes both
 * handlers. Until Dispose is called, the signals keep this instance reachable and keep updating
 * it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Accumulated;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using System;

namespace Ralrarex.Plugins.Sensors.PADxx.Groups.RightPane.MeasurementGroup
{
    public class MeasurementValueViewModel : Screen, IDisposable
    {
        /// <summary>
        /// Both signal references are kept so that Dispose can unsubscribe the same handlers the
        /// constructor attached.
        /// </summary>
        private readonly IAccumulatedSw1ValueSignal _switch1ValueSignal;
        private readonly IAccumulatedSw2ValueSignal _switch2ValueSignal;

        public MeasurementValueViewModel(IAccumulatedSw1ValueSignal switch1ValueSignal,
            IAccumulatedSw2ValueSignal switch2ValueSignal)
        {
            _switch1ValueSignal = switch1ValueSignal;
            _switch2ValueSignal = switch2ValueSignal;

            // The texts stay null until each signal fires for the first time.
            _switch1ValueSignal.Signaled += Switch1ValueSignal_Signaled;
            _switch2ValueSignal.Signaled += Switch2ValueSignal_Signaled;
        }

        private string _switch1ValueText;
        public string Switch1ValueText
        {
            get => _switch1ValueText;
            set => Set(ref _switch1ValueText, value);
        }

        private string _switch2ValueText;
        public string Switch2ValueText
        {
            get => _switch2ValueText;
            set => Set(ref _switch2ValueText, value);
        }

        /// <summary>
        /// Only the event subscriptions are released here; the signals themselves are not disposed.
        /// </summary>
        public void Dispose()
        {
            _switch1ValueSignal.Signaled -= Switch1ValueSignal_Signaled;
            _switch2ValueSignal.Signaled -= Switch2ValueSignal_Signaled;
        }

        private void Switch1ValueSignal_Signaled(object sender,
            Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignaledEventArgs e)
        {
            // The value is formatted with one decimal place and capped at 15 characters. If
            // formatting yields null, the empty string is stored instead, so bindings never
            // receive null from this path.
            Switch1ValueText = e.ScaledValue.ToNumberString(NumberFormat.OneDecimal, maxLength: 15) ?? "";
        }

        private void Switch2ValueSignal_Signaled(object sender,
            Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignaledEventArgs e)
        {
            Switch2ValueText = e.ScaledValue.ToNumberString(NumberFormat.OneDecimal, maxLength: 15) ?? "";
        }
    }
}
