/*
 * Shows live position, speed, longitudinal slope, lateral slope and device temperature as text,
 * together with a "not mapped" warning per signal. Each signal event stores its latest scaled
 * value in a field that starts at NaN. The matching Update…ValueText method then formats that
 * value, and shows "---" while nothing has arrived or the signal is absent or inactive. The slope
 * signals come from two selectors. When a selection changes, or when position or speed changes its
 * active state, OnSignalSelectionChanged moves the slope subscriptions and then refreshes warnings
 * and all texts. Dispose detaches every handler from the device model, the signals and the
 * selectors.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;
using System;
using System.Linq;

namespace Ralrarex.Plugins.Sensors.GCAxx.Groups.RightPane
{
    public class MeasurementValueViewModel : Screen, IDisposable
    {
        private const string InvalidValueText = "---";
        private readonly IDeviceModel _deviceModel;
        private readonly IDeviceTemperatureLongParameter _deviceTemperatureParameter;
        private readonly PositionValueSignal _positionSignal;
        private readonly ISignalSelector<INumericSignal> _slopeLateralSignalSelector;
        private readonly ISignalSelector<INumericSignal> _slopeLongitudinalSignalSelector;
        private readonly SpeedValueSignal _speedSignal;
        private string _positionValueText;
        private bool _showLateralNotMappedWarning;
        private bool _showLongitudinalNotMappedWarning;
        private bool _showPositionNotMappedWarning;
        private bool _showSpeedNotMappedWarning;
        private INumericSignal _slopeLateralSignal;
        private string _slopeLateralValueText;
        private INumericSignal _slopeLongitudinalSignal;
        private string _speedValueText;
        private string _temperatureValueText;
        /// <summary>
        /// NaN means no reading yet and is shown as "---". These values are not reset when the
        /// slope selection changes, so the old reading stays visible until the newly selected
        /// signal fires.
        /// </summary>
        private double _lastValueLateral = double.NaN;
        private double _lastValueLongitudinal = double.NaN;
        private double _lastValuePosition = double.NaN;
        private double _lastValueSpeed = double.NaN;

        private string _slopeLongitudinalValueText = InvalidValueText;

        private string _title = "Slope";

        /// <summary>
        /// Position and speed signals are fetched without any check. The temperature parameter is
        /// read and subscribed only when the model has it, and otherwise stays null.
        /// UpdateActiveSlopeSignals runs before the other two updates because they read the slope
        /// signal fields it sets.
        /// </summary>
        public MeasurementValueViewModel(IDeviceModel deviceModel)
        {
            _deviceModel = deviceModel;

            _positionSignal = _deviceModel.GetSignal<PositionValueSignal>();
            _positionSignal.Signaled += PositionSignal_Signaled;
            _positionSignal.IsActiveChanged += AnySignal_IsActiveChanged;

            _speedSignal = _deviceModel.GetSignal<SpeedValueSignal>();
            _speedSignal.Signaled += SpeedSignal_Signaled;
            _speedSignal.IsActiveChanged += AnySignal_IsActiveChanged;

            if (_deviceModel.HasParameter<DeviceTemperatureLongParameter>())
            {
                _deviceTemperatureParameter = _deviceModel.GetParameter<DeviceTemperatureLongParameter>();
                TemperatureValueText = _deviceTemperatureParameter.ScaledValue.ToNumberString();
                _deviceTemperatureParameter.ValueChanged += DeviceTemperatureOnValueChanged;
            }

            _slopeLongitudinalSignalSelector = new SlopeLongitudinalSignalSelector(_deviceModel);
            _slopeLateralSignalSelector = new SlopeLateralSignalSelector(_deviceModel);
            _slopeLongitudinalSignalSelector.SelectedSignalChanged += SlopeSignalSelector_SelectedSignalChanged;
            _slopeLateralSignalSelector.SelectedSignalChanged += SlopeSignalSelector_SelectedSignalChanged;

            UpdateActiveSlopeSignals();
            UpdateMeasurementText();
            UpdateWarningVisibilities();
        }

        /// <summary>
        /// A slope row is visible only if its selector offers at least one signal.
        /// </summary>
        public bool SlopeLongitudinalVisible => _slopeLongitudinalSignalSelector.Signals.Any();

        public bool SlopeLateralVisible => _slopeLateralSignalSelector.Signals.Any();

        /// <summary>
        /// Used together with SlopeLongitudinalVisible to decide whether the longitudinal warning
        /// shows.
        /// </summary>
        public bool SlopeLongitudinalActive => _slopeLongitudinalSignalSelector.SelectedSignal.SignalIsActive;

        public bool SlopeLateralActive => _slopeLateralSignalSelector.SelectedSignal.SignalIsActive;

        public string PositionValueText
        {
            get => _positionValueText;
            set => Set(ref _positionValueText, value);
        }

        public string SpeedValueText
        {
            get => _speedValueText;
            set => Set(ref _speedValueText, value);
        }

        public string SlopeLongitudinalValueText
        {
            get => _slopeLongitudinalValueText;
            set => Set(ref _slopeLongitudinalValueText, value);
        }

        public string SlopeLateralValueText
        {
            get => _slopeLateralValueText;
            set => Set(ref _slopeLateralValueText, value);
        }

        public bool ShowPositionNotMappedWarning
        {
            get => _showPositionNotMappedWarning;
            private set => Set(ref _showPositionNotMappedWarning, value);
        }

        public bool ShowSpeedNotMappedWarning
        {
            get => _showSpeedNotMappedWarning;
            private set => Set(ref _showSpeedNotMappedWarning, value);
        }

        public bool ShowLongitudinalNotMappedWarning
        {
            get => _showLongitudinalNotMappedWarning;
            private set => Set(ref _showLongitudinalNotMappedWarning, value);
        }

        public bool ShowLateralNotMappedWarning
        {
            get => _showLateralNotMappedWarning;
            private set => Set(ref _showLateralNotMappedWarning, value);
        }

        /// <summary>
        /// Falls back to the fixed word when the signal is null or its Title is null.
        /// </summary>
        public string PositionNotMappedWarningToolTip =>
            $"The {_positionSignal?.Title ?? "position"} signal is not mapped. To map the signal, use the PDO configuration tool.";

        public string SpeedNotMappedWarningToolTip =>
            $"The {_speedSignal?.Title ?? "speed"} signal is not mapped. To map the signal, use the PDO configuration tool.";

        public string LongitudinalNotMappedWarningToolTip =>
            $"The {"longitudinal slope"} signal is not mapped. To map the signal, use the PDO configuration tool.";

        public string LateralNotMappedWarningToolTip =>
            $"The {"lateral slope"} signal is not mapped. To map the signal, use the PDO configuration tool.";

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public string TemperatureValueText
        {
            get => _temperatureValueText;
            private set => Set(ref _temperatureValueText, value);
        }

        /// <summary>
        /// True when either selector offers any signal.
        /// </summary>
        public bool AnySlopeVisible => SlopeLongitudinalVisible || SlopeLateralVisible;

        /// <summary>
        /// Slope signals are released through UnsubscribeSignaled, not event removal, to match how
        /// they were subscribed. The temperature handler is detached under the same HasParameter
        /// check used when it was attached, which is the only case in which
        /// _deviceTemperatureParameter was set.
        /// </summary>
        public void Dispose()
        {
            _positionSignal.Signaled -= PositionSignal_Signaled;
            _positionSignal.IsActiveChanged -= AnySignal_IsActiveChanged;
            _speedSignal.Signaled -= SpeedSignal_Signaled;
            _speedSignal.IsActiveChanged -= AnySignal_IsActiveChanged;
            _slopeLongitudinalSignal?.UnsubscribeSignaled(SlopeLongitudinal_Signaled);
            _slopeLateralSignal?.UnsubscribeSignaled(SlopeLateral_Signaled);
            _slopeLongitudinalSignalSelector?.Dispose();
            _slopeLateralSignalSelector?.Dispose();

            if (_deviceModel.HasParameter<DeviceTemperatureLongParameter>())
            {
                _deviceTemperatureParameter.ValueChanged -= DeviceTemperatureOnValueChanged;
            }
        }

        /// <summary>
        /// Unsubscribes from the previously selected slope signals before replacing them, so
        /// repeated calls do not leave handlers on signals no longer shown. A selection whose
        /// Signal is null leaves the field null, and the slope text then reads "---".
        /// </summary>
        private void UpdateActiveSlopeSignals()
        {
            _slopeLongitudinalSignal?.UnsubscribeSignaled(SlopeLongitudinal_Signaled);
            _slopeLateralSignal?.UnsubscribeSignaled(SlopeLateral_Signaled);

            _slopeLongitudinalSignal = _slopeLongitudinalSignalSelector.SelectedSignal.Signal;
            _slopeLateralSignal = _slopeLateralSignalSelector.SelectedSignal.Signal;

            _slopeLongitudinalSignal?.SubscribeSignaled(SlopeLongitudinal_Signaled);
            _slopeLateralSignal?.SubscribeSignaled(SlopeLateral_Signaled);
        }

        /// <summary>
        /// Position and speed warnings follow IsActive alone. A slope warning shows only when its
        /// row is visible and the selected signal is inactive. For example, a selector with no
        /// signals hides the row and so never shows the warning.
        /// </summary>
        private void UpdateWarningVisibilities()
        {
            ShowPositionNotMappedWarning = !_positionSignal.IsActive;
            ShowSpeedNotMappedWarning = !_speedSignal.IsActive;
            ShowLongitudinalNotMappedWarning = SlopeLongitudinalVisible && !SlopeLongitudinalActive;
            ShowLateralNotMappedWarning = SlopeLateralVisible && !SlopeLateralActive;
        }

        private void SlopeSignalSelector_SelectedSignalChanged(object sender, EventArgs e)
        {
            OnSignalSelectionChanged();
        }

        /// <summary>
        /// Subscribed only on the position and speed signals; it runs the same full refresh as a
        /// slope selection change.
        /// </summary>
        private void AnySignal_IsActiveChanged(object sender, EventArgs e)
        {
            OnSignalSelectionChanged();
        }

        /// <summary>
        /// Order matters: the slope fields must be swapped before the warnings and texts read them.
        /// </summary>
        private void OnSignalSelectionChanged()
        {
            UpdateActiveSlopeSignals();
            UpdateWarningVisibilities();
            UpdateMeasurementText();
        }

        /// <summary>
        /// Reads ScaledValue from the parameter itself rather than from the event arguments.
        /// </summary>
        private void DeviceTemperatureOnValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            TemperatureValueText = _deviceTemperatureParameter.ScaledValue.ToNumberString();
        }

        /// <summary>
        /// Stores the scaled value and refreshes only this signal's text, leaving the other texts
        /// untouched.
        /// </summary>
        private void SlopeLongitudinal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            _lastValueLongitudinal = e.ScaledValue;
            UpdateSlopeLongitudinalValueText();
        }

        private void SlopeLateral_Signaled(object sender, NumericSignaledEventArgs e)
        {
            _lastValueLateral = e.ScaledValue;
            UpdateSlopeLateralValueText();
        }

        private void SpeedSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            _lastValueSpeed = e.ScaledValue;
            UpdateSpeedValueText();
        }

        private void PositionSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            _lastValuePosition = e.ScaledValue;
            UpdatePositionValueText();
        }

        /// <summary>
        /// Recomputes all four signal texts from the stored last values; temperature is handled
        /// separately by its own event.
        /// </summary>
        private void UpdateMeasurementText()
        {
            UpdatePositionValueText();
            UpdateSpeedValueText();
            UpdateSlopeLongitudinalValueText();
            UpdateSlopeLateralValueText();
        }

        /// <summary>
        /// Shows text only when the signal exists and is active. For example, an active signal with
        /// a last value of 12.5 is formatted with the signal's NumberFormat. NaN or an inactive
        /// signal gives "---", and a null formatting result becomes an empty string.
        /// </summary>
        private void UpdateSpeedValueText()
        {
            if (_speedSignal != null && _speedSignal.IsActive)
            {
                SpeedValueText = double.IsNaN(_lastValueSpeed)
                    ? InvalidValueText
                    : _lastValueSpeed.ToNumberString(_speedSignal.NumberFormat) ?? "";
            }
            else
            {
                SpeedValueText = InvalidValueText;
            }
        }

        private void UpdatePositionValueText()
        {
            if (_positionSignal != null && _positionSignal.IsActive)
            {
                PositionValueText = double.IsNaN(_lastValuePosition)
                    ? InvalidValueText
                    : _lastValuePosition.ToNumberString(_positionSignal.NumberFormat) ?? "";
            }
            else
            {
                PositionValueText = InvalidValueText;
            }
        }

        /// <summary>
        /// Unlike position and speed, this checks only that a slope signal is selected, not whether
        /// it is active. An inactive selection therefore still shows its last value, and the
        /// warning flag reports the inactive state.
        /// </summary>
        private void UpdateSlopeLateralValueText()
        {
            if (_slopeLateralSignal != null)
            {
                SlopeLateralValueText = double.IsNaN(_lastValueLateral)
                    ? InvalidValueText
                    : _lastValueLateral.ToNumberString(_slopeLateralSignal.NumberFormat) ?? "";
            }
            else
            {
                SlopeLateralValueText = InvalidValueText;
            }
        }

        /// <summary>
        /// Same rule as the lateral text: a null selection gives "---", NaN gives "---", and
        /// otherwise the value is formatted with the selected signal's NumberFormat.
        /// </summary>
        private void UpdateSlopeLongitudinalValueText()
        {
            if (_slopeLongitudinalSignal != null)
            {
                SlopeLongitudinalValueText = double.IsNaN(_lastValueLongitudinal)
                    ? InvalidValueText
                    : _lastValueLongitudinal.ToNumberString(_slopeLongitudinalSignal.NumberFormat) ?? "";
            }
            else
            {
                SlopeLongitudinalValueText = InvalidValueText;
            }
        }
    }
}
