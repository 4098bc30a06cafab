/*
 * Turns a device model's live slope and temperature signals into display strings and not-mapped
 * warning flags for binding. The constructor calls Init, which subscribes to the temperature
 * signal and creates two slope signal selectors. Whenever either selector's choice changes, both
 * active slope signals are resubscribed and the texts are rebuilt. Incoming samples are cached in
 * the last-value fields and formatted by UpdateMeasurementText, which shows "---" for absent or
 * unsampled values. Dispose detaches every handler and disposes both selectors; it dereferences
 * the fields set in Init without null checks.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;
using System;
using System.Linq;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Groups.RightPane
{
    public class MeasurementValueViewModel : Screen, IDisposable
    {
        /// <summary>
        /// Placeholder shown whenever a signal is absent, inactive or has not yet delivered a
        /// value.
        /// </summary>
        private const string InvalidValueText = "---";

        private readonly IDeviceModel _deviceModel;
        /// <summary>
        /// NaN means no sample is cached, and UpdateMeasurementText turns NaN into
        /// InvalidValueText.
        /// </summary>
        private double _lastValueLateral = double.NaN;
        private double _lastValueLongitudinal = double.NaN;
        private string _slopeLongitudinalValueText = InvalidValueText;
        private INumericSignal? _activeSlopeLateralSignal;
        private INumericSignal? _activeSlopeLongitudinalSignal;
        private bool _showLateralSignalNotMappedWarning;
        private bool _showLongitudinalSignalNotMappedWarning;
        private bool _showTemperatureNotMappedWarning;
        private SlopeLateralSignalSelector _slopeLateralSignalSelector;
        /// <summary>
        /// This field is not initialized here, but Init's call to UpdateMeasurementText sets it to
        /// the placeholder when no lateral signal is active.
        /// </summary>
        private string _slopeLateralValueText;
        /// <summary>
        /// Typed as the interface, which is why Dispose must cast it to IDisposable.
        /// </summary>
        private ISignalSelector<INumericSignal> _slopeLongitudinalSignalSelector;
        private DeviceTemperatureSignal _temperatureSignal;
        private string _temperatureValueText = InvalidValueText;

        public MeasurementValueViewModel(IDeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
            Init();
        }

        /// <summary>
        /// Depends only on the device model's type, not on whether the lateral selector found any
        /// signals (see HasLateralSlope).
        /// </summary>
        public bool SlopeLateralVisible => _deviceModel is GIMxxxDeviceModel2DimBase;

        /// <summary>
        /// The ToolTip of the warning icon for not mapped longitudinal signal
        /// </summary>
        public string LongitudinalSignalNotMappedWarningToolTip => "The longitudinal slope signal is not mapped. To map the signal, use the PDO configuration tool.";

        /// <summary>
        /// The ToolTip of the warning icon for not mapped lateral signal
        /// </summary>
        public string LateralSignalNotMappedWarningToolTip => "The lateral slope signal is not mapped. To map the signal, use the PDO configuration tool.";

        /// <summary>
        /// The ToolTip of the warning icon for not mapped temperature signal
        /// </summary>
        public string TemperatureSignalNotMappedWarningToolTip => "The temperature signal is not mapped. To map the signal, use the PDO configuration tool.";

        /// <summary>
        /// The longitudinal slope value to display.
        /// </summary>
        public string SlopeLongitudinalValueText
        {
            get => _slopeLongitudinalValueText;
            // Caliburn's Set raises PropertyChanged only when the value differs, so repeatedly
            // assigning the placeholder triggers no refresh.
            private set => Set(ref _slopeLongitudinalValueText, value);
        }

        /// <summary>
        /// The lateral slope value to display.
        /// </summary>
        public string SlopeLateralValueText
        {
            get => _slopeLateralValueText;
            private set => Set(ref _slopeLateralValueText, value);
        }

        /// <summary>
        /// The temperature value to display.
        /// </summary>
        public string TemperatureValueText
        {
            get => _temperatureValueText;
            private set => Set(ref _temperatureValueText, value);
        }

        /// <summary>Returns true if signal is not in process data object configuration.</summary>
        public bool ShowLongitudinalSignalNotMappedWarning
        {
            get => _showLongitudinalSignalNotMappedWarning;
            private set => Set(ref _showLongitudinalSignalNotMappedWarning, value);
        }

        /// <summary>Returns true if signal is not in process data object configuration.</summary>
        public bool ShowTemperatureNotMappedWarning
        {
            get => _showTemperatureNotMappedWarning;
            private set => Set(ref _showTemperatureNotMappedWarning, value);
        }

        /// <summary>Returns true if signal is not in process data object configuration.</summary>
        public bool ShowLateralSignalNotMappedWarning
        {
            get => _showLateralSignalNotMappedWarning;
            private set => Set(ref _showLateralSignalNotMappedWarning, value);
        }
        /// <summary>
        /// False when the lateral selector offers no candidates. UpdateActiveSlopeLateralSignal
        /// then does nothing.
        /// </summary>
        private bool HasLateralSlope => _slopeLateralSignalSelector.Signals.Any();


        /// <summary>
        /// Call only once, after Init has run, because the selectors and the temperature signal are
        /// used without null checks.
        /// </summary>
        public void Dispose()
        {
            _temperatureSignal.Signaled -= TemperatureSignal_Signaled;
            _temperatureSignal.IsActiveChanged -= TemperatureSignal_IsActiveChanged;
            _activeSlopeLongitudinalSignal?.UnsubscribeSignaled(SlopeLongitudinalSignal_Signaled);
            _activeSlopeLateralSignal?.UnsubscribeSignaled(SlopeLateralSignal_Signaled);

            ((IDisposable)_slopeLongitudinalSignalSelector).Dispose();
            _slopeLateralSignalSelector.Dispose();
        }


        private void Init()
        {
            // The returned signal is dereferenced at once, so a missing temperature signal would
            // throw here.
            _temperatureSignal = _deviceModel.GetSignal<DeviceTemperatureSignal>();
            _temperatureSignal.IsActiveChanged += TemperatureSignal_IsActiveChanged;
            _temperatureSignal.Signaled += TemperatureSignal_Signaled;
            // Sets the initial warning state, and later changes arrive through
            // TemperatureSignal_IsActiveChanged.
            ShowTemperatureNotMappedWarning = !_temperatureSignal.IsActive;

            _slopeLongitudinalSignalSelector = new SlopeLongitudinalSignalSelector(_deviceModel);
            // Both selectors share one handler, so a change in either one refreshes both slopes.
            _slopeLongitudinalSignalSelector.SelectedSignalChanged += SlopeSignalSelector_SelectedSignalChanged;

            _slopeLateralSignalSelector = new SlopeLateralSignalSelector(_deviceModel);
            _slopeLateralSignalSelector.SelectedSignalChanged += SlopeSignalSelector_SelectedSignalChanged;

            // The active signals must be chosen first, because UpdateMeasurementText reads the
            // active-signal fields to decide what to show.
            UpdateActiveSlopeSignals();
            UpdateMeasurementText();
        }


        private void SlopeSignalSelector_SelectedSignalChanged(object sender, EventArgs e)
        {
            UpdateActiveSlopeSignals();
            UpdateMeasurementText();
        }

        #region Signal Selection
        private void UpdateActiveSlopeSignals()
        {
            UpdateActiveSlopeLongitudinalSignal();
            UpdateActiveSlopeLateralSignal();
        }
        private void UpdateActiveSlopeLongitudinalSignal()
        {
            // Unsubscribing from the old signal before replacing it stops a deselected signal from
            // overwriting _lastValueLongitudinal.
            _activeSlopeLongitudinalSignal?.UnsubscribeSignaled(SlopeLongitudinalSignal_Signaled);

            // SelectedSignal is dereferenced directly. A null Signal inside it marks the slope as
            // unmapped, which raises the warning below.
            _activeSlopeLongitudinalSignal = _slopeLongitudinalSignalSelector.SelectedSignal.Signal;
            _activeSlopeLongitudinalSignal?.SubscribeSignaled(SlopeLongitudinalSignal_Signaled);

            // Only the text is reset, and the cached value is kept. The UpdateMeasurementText call
            // that always follows formats that cached value with the new signal's format, unless
            // it is NaN.
            SlopeLongitudinalValueText = InvalidValueText;
            ShowLongitudinalSignalNotMappedWarning = _activeSlopeLongitudinalSignal is null;
        }
        private void UpdateActiveSlopeLateralSignal()
        {
            // With no lateral candidates, the lateral signal stays null from construction.
            // ShowLateralSignalNotMappedWarning then stays false while the text shows the
            // placeholder.
            if (!HasLateralSlope)
            {
                return;
            }

            _activeSlopeLateralSignal?.UnsubscribeSignaled(SlopeLateralSignal_Signaled);

            _activeSlopeLateralSignal = _slopeLateralSignalSelector.SelectedSignal.Signal;
            _activeSlopeLateralSignal?.SubscribeSignaled(SlopeLateralSignal_Signaled);

            SlopeLateralValueText = InvalidValueText;
            ShowLateralSignalNotMappedWarning = _activeSlopeLateralSignal is null;
        }

        /// <summary>
        /// Only deactivation clears the temperature text. After reactivation, the previous text
        /// remains until the next sample arrives.
        /// </summary>
        private void TemperatureSignal_IsActiveChanged(object sender, EventArgs e)
        {
            ShowTemperatureNotMappedWarning = !_temperatureSignal.IsActive;
            if (!_temperatureSignal.IsActive)
            {
                TemperatureValueText = InvalidValueText;
            }
        }
        #endregion Signal Selection

        #region Displayed Value Update
        private void SlopeLongitudinalSignal_Signaled(object sender, NumericSignaledEventArgs e)
       {
            // Stores the scaled value and then reformats both slope texts, not just this one.
            _lastValueLongitudinal = e.ScaledValue;
            UpdateMeasurementText();
       }

        private void SlopeLateralSignal_Signaled(object sender, NumericSignaledEventArgs e)
       {
            _lastValueLateral = e.ScaledValue;
            UpdateMeasurementText();
       }

        private void TemperatureSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            // Temperature always uses the fixed three-decimal format, whereas each slope uses its
            // active signal's NumberFormat.
            TemperatureValueText = e.ScaledValue.ToNumberString(NumberFormat.ThreeDecimal);
        }

        /// <summary>
        /// For each slope with an active signal, NaN gives the placeholder, and any other value is
        /// formatted with that signal's NumberFormat, or shown as an empty string if formatting
        /// returns null. Without an active signal, the cached value is reset to NaN so that a later
        /// signal cannot display a stale number.
        /// </summary>
        private void UpdateMeasurementText()
        {
            if (_activeSlopeLongitudinalSignal != null)
            {
                SlopeLongitudinalValueText = double.IsNaN(_lastValueLongitudinal) ? InvalidValueText : _lastValueLongitudinal.ToNumberString(_activeSlopeLongitudinalSignal.NumberFormat) ?? "";
            }
            else
            {
                _lastValueLongitudinal = double.NaN;
                SlopeLongitudinalValueText = InvalidValueText;
            }

            if (_activeSlopeLateralSignal != null)
            {
                SlopeLateralValueText = double.IsNaN(_lastValueLateral) ? InvalidValueText : _lastValueLateral.ToNumberString(_activeSlopeLateralSignal.NumberFormat) ?? "";
            }
            else
            {
                _lastValueLateral = double.NaN;
                SlopeLateralValueText = InvalidValueText;
            }
        }
        #endregion Displayed Value Update
    }
}
