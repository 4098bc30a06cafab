/*
 * Turns a device's numeric measurement signal into a bindable display string of scaled value plus
 * unit, with a title and a remote hint alongside. The constructor subscribes to the MDC unit code,
 * scale exponent and optional remote-enable parameters. It registers each state description's
 * title, number format and any fixed unit or scale factor with an MdcSourcePropertiesHandler,
 * keyed by state flag, and then triggers that handler once. Unit and scale come from the active
 * state's description when it defines them, and otherwise from the device parameters. Any change
 * to value, unit, scale or format rebuilds MeasurementText.
 */
using System;
using System.Linq;
using System.Windows;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Remote;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement
{
    public class MdcMeasurementValueViewModel : Screen, IDisposable
    {
        #region Constants

        /// <summary>
        /// Shown in place of the number until the first signal arrives or while the last value is
        /// NaN; the unit description is still appended after it.
        /// </summary>
        private const string InvalidValueText = "---";

        #endregion

        #region Fields

        private readonly IDeviceModel _deviceModel;

        private readonly MdcSourcePropertiesHandler _mdcSourcePropertiesHandler;

        private readonly MdcStateDescriptions _mdcStateDescriptions;

        private readonly IMeasurementValueSignal _measurementSignal;

        /// <summary>
        /// NaN means no reading yet, and UpdateMeasurementText renders it as the invalid text.
        /// </summary>
        private double _lastValue = double.NaN;

        private IMdcScaleExponentParameter _mdcScaleFactorParameter;

        private IMdcSourceParameter _mdcSourceParameter;

        private IMdcUnitCodeParameter _mdcUnitParameter;

        private NumberFormat _numberFormat;

        private IRemoteSignalEnableParameter _remoteSignalEnableParameter;

        private double _scaleFactor;

        private string _title;

        private string _measurementText = InvalidValueText;

        private Unit _unit = Unit.NotDefinedByUnitCode26;

        #endregion

        #region Constructors and Destructors

        public MdcMeasurementValueViewModel(IDeviceModel deviceModel, MdcStateDescriptions mdcStateDescriptions)
        {
            _mdcStateDescriptions = mdcStateDescriptions;
            _mdcSourcePropertiesHandler = new MdcSourcePropertiesHandler(this, deviceModel.GetParameter<IMdcSourceParameter>());

            // Order matters: _deviceModel must be set before InitializeEssentialParameters, which
            // also assigns the _mdcSourceParameter that GetActualStateDescription reads. The
            // signal is subscribed last, so no reading is formatted before unit and scale have
            // been read.
            _deviceModel = deviceModel;

            InitializeEssentialParameters();
            DefinePropertiesForMdcSourceHandler();
            // Triggered once, after every state's definitions are registered.
            _mdcSourcePropertiesHandler.TriggerUpdate();

            _measurementSignal = _deviceModel.GetSignal<IMeasurementValueSignal>();
            _measurementSignal.Signaled += MeasurementSignal_Signaled;
        }

        #endregion

        #region Interface IDisposable

        public void Dispose()
        {
            _measurementSignal.Signaled -= MeasurementSignal_Signaled;
            _mdcUnitParameter.ValueChanged -= MdcUnitParameter_ValueChanged;
            _mdcScaleFactorParameter.ValueChanged -= MdcScaleFactorParameter_ValueChanged;
            if (DeviceHasRemoteSignal)
            {
                _remoteSignalEnableParameter.ValueChanged -= RemoteSignalEnableParameter_ValueChanged;
            }
            _mdcSourcePropertiesHandler.Dispose();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Asked of the device model on every access, not cached.
        /// </summary>
        private bool DeviceHasRemoteSignal => _deviceModel.IsParameterAttached<IRemoteSignalEnableParameter>();

        public string MeasurementText
        {
            get { return _measurementText; }

            set { Set(ref _measurementText, value); }
        }

        public string Title
        {
            get { return _title; }

            set { Set(ref _title, value); }
        }

        /// <summary>
        /// Unlike MeasurementText and Title, the setters of Unit, ScaleFactor and NumberFormat
        /// raise no change notification; the view sees their effect only through the rebuilt
        /// MeasurementText.
        /// </summary>
        public Unit Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                UpdateMeasurementText();
            }
        }

        public double ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                _scaleFactor = value;
                UpdateMeasurementText();
            }
        }

        public NumberFormat NumberFormat
        {
            get { return _numberFormat; }
            set
            {
                _numberFormat = value;
                UpdateMeasurementText();
            }
        }

        /// <summary>
        /// False when the device has no remote-enable parameter. Because the value is computed, its
        /// change is announced from RemoteSignalEnableParameter_ValueChanged.
        /// </summary>
        public bool ShowRemoteHint => _remoteSignalEnableParameter?.IsEnabled() ?? false;

        #endregion

        #region Methods

        private void InitializeEssentialParameters()
        {
            _mdcSourceParameter = _deviceModel.GetParameter<IMdcSourceParameter>();

            _mdcUnitParameter = _deviceModel.GetParameter<IMdcUnitCodeParameter>();
            _mdcUnitParameter.ValueChanged += MdcUnitParameter_ValueChanged;
            UpdateUnitByMdcUnitParameter();

            _mdcScaleFactorParameter = _deviceModel.GetParameter<IMdcScaleExponentParameter>();
            _mdcScaleFactorParameter.ValueChanged += MdcScaleFactorParameter_ValueChanged;
            UpdateScaleByMdcScaleParameter();

            if (DeviceHasRemoteSignal)
            {
                _remoteSignalEnableParameter = _deviceModel.GetParameter<IRemoteSignalEnableParameter>();
                _remoteSignalEnableParameter.ValueChanged += RemoteSignalEnableParameter_ValueChanged;
            }
        }

        /// <summary>
        /// Each title gets a trailing colon, so a title of Distance becomes "Distance:". Unit and
        /// ScaleFactor are registered only for descriptions that define them, so for other states
        /// they stay with the MDC unit and scale parameters.
        /// </summary>
        private void DefinePropertiesForMdcSourceHandler()
        {
            foreach (var stateDescription in _mdcStateDescriptions.EnumerateDescriptions())
            {
                _mdcSourcePropertiesHandler.DefinePropertyForState(stateDescription.MdcStateFlag, nameof(Title), stateDescription.Title + ":");
                _mdcSourcePropertiesHandler.DefinePropertyForState(stateDescription.MdcStateFlag, nameof(NumberFormat), stateDescription.NumberFormat);

                if (stateDescription.IsUnitDefined)
                {
                    _mdcSourcePropertiesHandler.DefinePropertyForState(stateDescription.MdcStateFlag, nameof(Unit), stateDescription.Unit);
                }
                if (stateDescription.IsScaleFactorDefined)
                {
                    _mdcSourcePropertiesHandler.DefinePropertyForState(stateDescription.MdcStateFlag, nameof(ScaleFactor), stateDescription.ScaleFactor);
                }
            }
        }

        /// <summary>
        /// Leaves the unit alone when the active state's description fixes its own. When no
        /// description matches the current flag, the result is null, the check fails and the device
        /// unit applies.
        /// </summary>
        private void UpdateUnitByMdcUnitParameter()
        {
            var mdcStateDescription = GetActualStateDescription();
            if (mdcStateDescription?.IsUnitDefined == true)
            {
                return;
            }
            Unit = _mdcUnitParameter.ActualUnit;
        }

        /// <summary>
        /// Same precedence rule as for the unit, applied to the scale factor.
        /// </summary>
        private void UpdateScaleByMdcScaleParameter()
        {
            var mdcStateDescription = GetActualStateDescription();
            if (mdcStateDescription?.IsScaleFactorDefined == true)
            {
                return;
            }
            ScaleFactor = _mdcScaleFactorParameter.ActualFactor;
        }

        /// <summary>
        /// Returns the first description whose flag equals the source parameter's current state
        /// flag, or null when none matches. The list is rebuilt on every call.
        /// </summary>
        private IMdcStateDescription GetActualStateDescription()
        {
            return _mdcStateDescriptions.EnumerateDescriptions().FirstOrDefault(description => description.MdcStateFlag.Equals(_mdcSourceParameter.ActualStateFlag));
        }

        private void RemoteSignalEnableParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            NotifyOfPropertyChange(nameof(ShowRemoteHint));
        }

        private void MdcUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitByMdcUnitParameter();
        }

        private void MdcScaleFactorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateScaleByMdcScaleParameter();
        }

        private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
        {
            _lastValue = e.Value;
            UpdateMeasurementText();
        }

        /// <summary>
        /// Example: a reading of 0.25 with ScaleFactor 100 gives 25, formatted per NumberFormat and
        /// followed by the unit description. A NaN reading gives "---" and the unit.
        /// </summary>
        private void UpdateMeasurementText()
        {
            MeasurementText = double.IsNaN(_lastValue)
                ? $"{InvalidValueText} {Unit.GetDescription()}"
                : $"{(_lastValue * ScaleFactor).ToNumberString(NumberFormat, 15)} {Unit.GetDescription()}";
        }

        #endregion
    }
}
