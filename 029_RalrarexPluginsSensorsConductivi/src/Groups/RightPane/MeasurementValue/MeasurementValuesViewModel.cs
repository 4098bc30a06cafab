/*
 * Drives the displayed values for one device model: a main measurement, temperature, current range
 * and, in one mode, an extra conductivity readout. The constructor looks up the device parameters
 * and signals and subscribes to their events, and Dispose removes the same six handlers. The
 * measurement mode parameter decides whether the main readout shows concentration in percent or
 * conductivity. GetMeasurementSignal reapplies that choice from cached readings whenever the mode
 * changes, and the signal handlers update the caches and push each reading only to the readouts
 * currently showing that quantity.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Plugins.Sensors.Conductivity.Signals;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Caliburn.Micro;
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.RightPane.MeasurementValue
{
    public class MeasurementValuesViewModel : Screen, IDisposable
    {
        #region Members

        private readonly IConcentrationSignal _concentrationSignal;

        private readonly INumericSignal _conductivitySignal;

        private readonly IActualRangeSignal _currentRangeSignal;

        private readonly IMeasurementModeParameter _measurementModeParameter;

        private readonly INumericSignal _temperatureSignal;

        private readonly ITemperatureUnitParameter _temperatureUnitParameter;

        /// <summary>
        /// These cache the latest readings so that a mode switch can show a value at once, instead
        /// of waiting for the next signal. Before any signal arrives they hold NaN, which shows the
        /// placeholder.
        /// </summary>
        private double _lastConcentrationValue = double.NaN;

        private double _lastConductivityValue = double.NaN;

        /// <summary>
        /// Set only by GetMeasurementSignal; the conductivity and concentration handlers read it to
        /// decide where each reading goes.
        /// </summary>
        private bool _showConcentrationSignal;

        #endregion

        #region Constructors

        public MeasurementValuesViewModel(IDeviceModel deviceModel)
        {
            _measurementModeParameter = deviceModel.GetParameter<IMeasurementModeParameter>();
            _measurementModeParameter.ValueChanged += MeasurementModeParameter_ValueChanged;

            _conductivitySignal = deviceModel.GetSignal<IConductivitySignal>();
            _conductivitySignal.Signaled += ConductivitySignal_Signaled;

            _concentrationSignal = deviceModel.GetSignal<IConcentrationSignal>();
            _concentrationSignal.Signaled += ConcentrationSignal_Signaled;

            // Applies the current mode once at start, after the mode parameter is assigned; both
            // caches still hold NaN here, so the readouts start on the placeholder.
            GetMeasurementSignal();

            _temperatureUnitParameter = deviceModel.GetParameter<ITemperatureUnitParameter>();
            _temperatureUnitParameter.ValueChanged += TemperatureUnitParameter_ValueChanged;
            // The parameter's flag is cast straight to Unit, so its numeric values must line up
            // with the Unit members.
            TemperatureVm.Unit = (Unit)_temperatureUnitParameter.ActualDeviceState.Flag;

            _temperatureSignal = deviceModel.GetSignal<ITemperatureSignal>();
            _temperatureSignal.Signaled += TemperatureSignalSignaled;

            _currentRangeSignal = deviceModel.GetSignal<IActualRangeSignal>();
            _currentRangeSignal.Signaled += CurrentRangeSignal_Signaled;
        }

        #endregion

        #region Properties

        // Conductivity or Concentration signal 
        public DisplayedValueViewModel MeasurementVm { get; } = new(Unit.MicroSiemensPerCentimeter);

        // via INotifyingPropertyChanged
        public string MeasurementSignalLabel => GetCurrentMeasurementMode().GetDescription();

        public DisplayedValueViewModel TemperatureVm { get; } = new(Unit.Celsius);

        // Additionally show conductivity if concentration mode is selected
        public DisplayedValueViewModel AdditionalConductivitySignalDisplay { get; private set; }

        /// <summary>
        /// Unlike the other readouts, the range is shown in mS/cm with one decimal.
        /// </summary>
        public DisplayedValueViewModel CurrentRangeVm { get; } = new(Unit.MilliSiemensPerCentimeter, NumberFormat.OneDecimal);

        #endregion

        #region Methods

        /// <summary>
        /// Without these removals the device model's events keep referencing this view model and
        /// keep updating its readouts after it is dropped.
        /// </summary>
        public void Dispose()
        {
            _measurementModeParameter.ValueChanged -= MeasurementModeParameter_ValueChanged;
            _conductivitySignal.Signaled -= ConductivitySignal_Signaled;
            _concentrationSignal.Signaled -= ConcentrationSignal_Signaled;
            _temperatureUnitParameter.ValueChanged -= TemperatureUnitParameter_ValueChanged;
            _temperatureSignal.Signaled -= TemperatureSignalSignaled;
            _currentRangeSignal.Signaled -= CurrentRangeSignal_Signaled;
        }

        private void CurrentRangeSignal_Signaled(object sender, NumericSignaledEventArgs e)
            => CurrentRangeVm.LastValue = e.ScaledValue;

        /// <summary>
        /// The event arguments are ignored; the unit is reread from the parameter's actual device
        /// state each time.
        /// </summary>
        private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
            => TemperatureVm.Unit = (Unit)_temperatureUnitParameter.ActualDeviceState.Flag;

        private void MeasurementModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
            => GetMeasurementSignal();

        /// <summary>
        /// For example, switching to Concentration sets the unit to Percentage and shows the cached
        /// concentration (NaN before any reading), and switching back restores µS/cm and the cached
        /// conductivity. The label is computed, so its change has to be raised by hand here.
        /// </summary>
        private void GetMeasurementSignal()
        {
            _showConcentrationSignal = GetCurrentMeasurementMode() is MeasurementModeParameter.States.Concentration;

            MeasurementVm.Unit = _showConcentrationSignal ? Unit.Percentage : Unit.MicroSiemensPerCentimeter;
            MeasurementVm.LastValue = _showConcentrationSignal ? _lastConcentrationValue : _lastConductivityValue;

            NotifyOfPropertyChange(nameof(MeasurementSignalLabel));

            // A new instance is built on every call in concentration mode, seeded with the cached
            // conductivity, and is null otherwise; bindings pick it up through the notification
            // below.
            AdditionalConductivitySignalDisplay = !_showConcentrationSignal
                ? null
                : new DisplayedValueViewModel(Unit.MicroSiemensPerCentimeter)
                {
                    LastValue = _lastConductivityValue
                }; // if concentration signal, then also show conductivity

            NotifyOfPropertyChange(nameof(AdditionalConductivitySignalDisplay));
        }

        /// <summary>
        /// The raw state flag is cast directly to the States enumeration, so the two must use the
        /// same numbering.
        /// </summary>
        private MeasurementModeParameter.States GetCurrentMeasurementMode()
            => (MeasurementModeParameter.States)_measurementModeParameter.ActualStateFlag;

        /// <summary>
        /// The reading is always cached so a later mode switch can show it; in conductivity mode it
        /// goes to the main readout, and in concentration mode to the extra readout, which exists
        /// only then.
        /// </summary>
        private void ConductivitySignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            _lastConductivityValue = e.ScaledValue;

            if (!_showConcentrationSignal) MeasurementVm.LastValue = e.ScaledValue;

            if (AdditionalConductivitySignalDisplay != null) AdditionalConductivitySignalDisplay.LastValue = e.ScaledValue;
        }

        /// <summary>
        /// Cached even in conductivity mode, so switching to concentration shows the latest value
        /// at once.
        /// </summary>
        private void ConcentrationSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            _lastConcentrationValue = e.ScaledValue;

            if (_showConcentrationSignal) MeasurementVm.LastValue = e.ScaledValue;
        }

        /// <summary>
        /// Temperature is always shown; its unit is kept in step separately by the unit parameter
        /// handler.
        /// </summary>
        private void TemperatureSignalSignaled(object sender, NumericSignaledEventArgs e)
            => TemperatureVm.LastValue = e.ScaledValue;

        #endregion
    }
}
