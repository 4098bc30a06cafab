/*
 * Keeps live single-turn position and speed readings for an encoder gauge and formats them for
 * display. Initialize picks the units-per-revolution parameter, builds the position and speed
 * signal selectors, subscribes to their selection changes and sets both readings to NaN.
 * StartRefreshTrigger subscribes to the parameter and the selected signals, and StopRefreshTrigger
 * detaches those handlers again. Each position reading is reduced modulo units per revolution. A
 * NaN reading is shown as "---" until the first value arrives.
 */
using System;
using System.Linq;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.EAMxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;
namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs
{
    public class EncoderGaugeViewModel : Screen, Visuals.SensorPlugin.Docs.IDeviceDocComponent, IDisposable, IHaveStartAndStoppableRefreshTrigger
    {
        #region declarations

        private readonly IEAMxxxDeviceModelBase _deviceModel;
        private INumericSignal _activePositionValueSignal;
        private ICalculatedActiveUnitsPerRevolutionParameter _activeUnitsPerRevolutionParameter;
        private PositionValueSignalSelector _positionValueSignalSelector;
        private double _singleTurnPositionValue;
        private INumericSignal _speedSignal;
        private ISignalSelector<INumericSignal> _speedSignalSelector;
        private double _speedValue;

        #endregion

        #region constructor

        public EncoderGaugeViewModel(IEAMxxxDeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
            Initialize();
        }
        #endregion

        #region properties

        /// <summary>
        /// True if the device has either kind of position signal. StartRefreshTrigger uses it to
        /// decide whether to subscribe to position readings.
        /// </summary>
        public bool DeviceSupportsPositionSignal => _deviceModel.HasSignal<IPositionValueSignal>() ||
                                                    _deviceModel.HasSignal<IPositionValueChannelSignal>();

        public bool RpmSpeedSignalIsActive => _speedSignal != null && _speedSignal.Implements<IRpmSpeedValueSignal>();

        public bool StepsSpeedSignalIsActive => _speedSignal != null && _speedSignal.Implements<ISpeedValueSignal>();

        /// <summary>
        /// The scaled value is truncated to a whole count. For example, 4096.7 becomes 4096, and
        /// that number is the modulus for position readings.
        /// </summary>
        public long UnitsPerRevolution => (long)_activeUnitsPerRevolutionParameter.ScaledValue;

        public bool DeviceSupportsAnySpeedSignal => _speedSignalSelector.Signals.Any();

        /// <summary>
        /// If no position signal is selected, the cast yields null and GetValueAsString falls back
        /// to fixed-decimal format.
        /// </summary>
        public string SingleTurnPositionString => GetValueAsString(SingleTurnPositionValue, ((IHaveNumberFormat)_activePositionValueSignal)?.NumberFormat);

        public string SpeedValueString => GetValueAsString(SpeedValue, ((IHaveNumberFormat)_speedSignal)?.NumberFormat);

        public double SingleTurnPositionValue
        {
            get => _singleTurnPositionValue;
            set
            {
                Set(ref _singleTurnPositionValue, value);
                // The string is derived from the value, so bindings to it are told to refresh as
                // well.
                NotifyOfPropertyChange(nameof(SingleTurnPositionString));
            }
        }

        public double SpeedValue
        {
            get => _speedValue;
            set
            {
                Set(ref _speedValue, value);
                NotifyOfPropertyChange(nameof(SpeedValueString));
            }
        }

        public bool PositionSignalIsActive => _activePositionValueSignal != null;

        #endregion

        #region methods

        public void Dispose()
        {
            // Handlers are detached from the signals and the parameter before the selectors that
            // supply those signals are disposed.
            StopRefreshTrigger();
            _speedSignalSelector.Dispose();
            DisposePositionSignalSelector();
        }

        public void StartRefreshTrigger()
        {
            _activeUnitsPerRevolutionParameter.ValueChanged += ActiveUnitsPerRevolutionParameter_ValueChanged;
            // Units per revolution is refreshed before position readings are subscribed, so the
            // first reading is reduced with the current modulus.
            UpdateUnitsPerRevolution();
            if (DeviceSupportsPositionSignal)
            {
                // This unsubscribes before it subscribes, so the position subscription already
                // made in Initialize is renewed rather than added a second time.
                UpdateActivePositionSignal();
            }

            if (DeviceSupportsAnySpeedSignal)
            {
                SubscribeToSpeedSignal();
            }
        }

        public void StopRefreshTrigger()
        {
            _activeUnitsPerRevolutionParameter.UnsubscribeValueChanged(ActiveUnitsPerRevolutionParameter_ValueChanged);
            _activePositionValueSignal?.UnsubscribeSignaled(PositionValueSignal_Signaled);
            _speedSignal?.UnsubscribeSignaled(SpeedSignal_Signaled);
        }

        private void PositionValueSignalSelector_SelectedSignalChanged(object sender, EventArgs e)
        {
            UpdateActivePositionSignal();
        }

        /// <summary>
        /// A NaN value gives "---". Otherwise the value is formatted with the signal's format, or
        /// fixed decimal if it has none, and a null result becomes an empty string.
        /// </summary>
        private string GetValueAsString(double value, NumberFormat? numberFormat) => !double.IsNaN(value) ? value.ToNumberString(numberFormat ?? NumberFormat.FixedDecimal, 15) ?? "" : "---";

        #endregion

        #region helper methods

        private void Initialize()
        {
            // The electronic-gear variant takes precedence when the device has it. Otherwise the
            // plain units-per-revolution parameter is used.
            if (_deviceModel.HasParameter<ICalculatedActiveUnitsPerRevolutionWithElectronicGearParameter>())
            {
                _activeUnitsPerRevolutionParameter = _deviceModel.GetParameter<ICalculatedActiveUnitsPerRevolutionWithElectronicGearParameter>();
            }
            else
            {
                _activeUnitsPerRevolutionParameter = _deviceModel.GetParameter<ICalculatedActiveUnitsPerRevolutionParameter>();
            }

            _positionValueSignalSelector = new PositionValueSignalSelector(_deviceModel);
            _positionValueSignalSelector.SelectedSignalChanged += PositionValueSignalSelector_SelectedSignalChanged;
            UpdateActivePositionSignal();
            _speedSignalSelector = new EamSpeedSignalSelector(_deviceModel);
            _speedSignalSelector.SelectedSignalChanged += SpeedSignalSelector_SelectedSignalChanged;
            // Starting at NaN makes both strings show "---" until a signal reports a value.
            SpeedValue = double.NaN;
            SingleTurnPositionValue = double.NaN;
        }

        private void UpdateUnitsPerRevolution()
        {
            NotifyOfPropertyChange(nameof(UnitsPerRevolution));
        }


        private void ActiveUnitsPerRevolutionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitsPerRevolution();
        }

        private void PositionValueSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            // The zero check avoids a division by zero. For example, with 4096 units and a reading
            // of 10000, the result is 10000 % 4096 = 1808. A negative reading keeps its sign, so
            // -100 gives -100.
            SingleTurnPositionValue = UnitsPerRevolution == 0 ? 0 : (long)e.ScaledValue % UnitsPerRevolution;
        }

        private void SpeedSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            SpeedValue = e.ScaledValue;
        }

        private void SpeedSignalSelector_SelectedSignalChanged(object sender, EventArgs e)
        {
            SubscribeToSpeedSignal();
        }

        private void SubscribeToSpeedSignal()
        {
            // The handler is detached from the previous signal first, so it no longer writes
            // SpeedValue.
            _speedSignal?.UnsubscribeSignaled(SpeedSignal_Signaled);
            _speedSignal = _speedSignalSelector.SelectedSignal.Signal;
            // The selector may have no signal selected; in that case nothing is subscribed and the
            // speed-type flags read false.
            _speedSignal?.SubscribeSignaled(SpeedSignal_Signaled);
            // Clearing the value stops the old signal's last reading from being shown under the
            // new signal.
            SpeedValue = double.NaN;
            // Both flags are computed from _speedSignal, so bindings must be told to refresh after
            // a switch.
            NotifyOfPropertyChange(nameof(RpmSpeedSignalIsActive));
            NotifyOfPropertyChange(nameof(StepsSpeedSignalIsActive));
        }

        private void UpdateActivePositionSignal()
        {
            _activePositionValueSignal?.UnsubscribeSignaled(PositionValueSignal_Signaled);
            _activePositionValueSignal = _positionValueSignalSelector.SelectedSignal.Signal;
            _activePositionValueSignal?.SubscribeSignaled(PositionValueSignal_Signaled);
            // Resetting to NaN hides the previous signal's value until the new signal reports.
            SingleTurnPositionValue = double.NaN;
            NotifyOfPropertyChange(nameof(PositionSignalIsActive));
        }

        private void DisposePositionSignalSelector()
        {
            // The selection-change handler is removed before the selector is disposed, so the
            // selector no longer references this view model.
            _positionValueSignalSelector?.Do(x => { x.SelectedSignalChanged -= PositionValueSignalSelector_SelectedSignalChanged; });
            _positionValueSignalSelector?.Dispose();
        }
        #endregion
    }
}
