/*
 * Formats the device's measurement value as text, scaled by a factor taken from the pressure or
 * temperature descriptor parameter. When the MDC source is pressure, it also gives Pascal and Psi
 * texts. Every trigger ends in UpdateMeasurementText: a new signal value, a base signal change, a
 * source change or a descriptor change, either directly or through the ScaleFactor setter.
 * UpdateMeasurementText reads the shared _lastValue, _unit, _numberFormat, ScaleFactor and
 * _showAdditionalPressureValues. Dispose removes the five handlers that the constructor and
 * InitializeEssentialParameters add.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.RightPane.MeasurementGroup
{
    /// <summary>
    ///     Defines the <see cref="MdcMeasurementValueViewModel" />.
    /// </summary>
    public class MdcMeasurementValueViewModel : Screen, IDisposable
    {
        private const string InvalidValueText = "---";
        private readonly IDeviceModel _deviceModel;
        private readonly IMeasurementValueSignal _measurementSignal;
        /// <summary>
        /// NaN until the first Signaled event; while NaN, every text shows "---" followed by its
        /// unit.
        /// </summary>
        private double _lastValue = double.NaN;
        private IMdcSourceParameter _mdcSourceParameter;
        private string _measurementValueText = InvalidValueText;
        private NumberFormat _numberFormat;
        private IProcessValuePressureDescriptorParameter _pressureDescriptorParameter;
        private string? _pressureValueInPascalText;
        private string? _pressureValueInPsiText;
        /// <summary>
        /// Zero until InitializeEssentialParameters assigns it; it only ever multiplies a non-NaN
        /// value.
        /// </summary>
        private double _scaleFactor;
        /// <summary>
        /// True only while the MDC source state is Pressure; when false, both extra pressure texts
        /// are null.
        /// </summary>
        private bool _showAdditionalPressureValues;
        private IProcessValueTemperatureDescriptorParameter _temperatureDescriptorParameter;
        private string? _title;
        private Unit _unit;

        /// <inheritdoc />
        public MdcMeasurementValueViewModel(IDeviceModel deviceModel)
        {
            _deviceModel = deviceModel;

            _measurementSignal = _deviceModel.GetSignal<IMeasurementValueSignal>();
            // Must run before UpdateMeasurementText, which reads _unit and _numberFormat. At this
            // point _lastValue is NaN and the extra-values flag is false, so the text becomes
            // "---" plus the unit and the pressure texts become null.
            UpdatePropertiesFromSignal();
            UpdateMeasurementText();

            // Ends by assigning ScaleFactor, which rebuilds the text again, now with the real
            // source state and scale factor.
            InitializeEssentialParameters();

            // Subscribed after the parameters are set up, so the handlers never run with a zero
            // scale factor or a missing source parameter.
            _measurementSignal.Signaled += MeasurementSignal_Signaled;

            _measurementSignal.BaseSignalChanged += MeasurementSignal_BaseSignalChanged;
        }

        /// <summary>
        ///     Gets or sets the measurement value text.
        /// </summary>
        public string MeasurementValueText
        {
            get => _measurementValueText;
            set => Set(ref _measurementValueText, value);
        }

        /// <summary>
        ///     Gets or sets the pressure value in pascal text.
        /// </summary>
        public string? PressureValueInPascalText
        {
            get => _pressureValueInPascalText;
            set => Set(ref _pressureValueInPascalText, value);
        }

        /// <summary>
        ///     Gets or sets the pressure value in Psi text.
        /// </summary>
        public string? PressureValueInPsiText
        {
            get => _pressureValueInPsiText;
            set => Set(ref _pressureValueInPsiText, value);
        }

        /// <summary>
        ///     Gets or sets the title.
        /// </summary>
        public string? Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        /// <summary>
        ///     Gets or sets the scale factor.
        /// </summary>
        public double ScaleFactor
        {
            get => _scaleFactor;
            set
            {
                // Bypasses Set, so no notification fires for ScaleFactor itself, and the text is
                // rebuilt on every assignment, even with an unchanged value.
                _scaleFactor = value;
                UpdateMeasurementText();
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _measurementSignal.BaseSignalChanged -= MeasurementSignal_BaseSignalChanged;

            _measurementSignal.Signaled -= MeasurementSignal_Signaled;

            // Relies on InitializeEssentialParameters having run, which the constructor does
            // before it subscribes to the signal.
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;

            _pressureDescriptorParameter.ValueChanged -= DescriptorParameter_ValueChanged;
            _temperatureDescriptorParameter.ValueChanged -= DescriptorParameter_ValueChanged;
        }

        private void MeasurementSignal_BaseSignalChanged(object? sender, EventArgs e)
        {
            UpdatePropertiesFromSignal();
            UpdateMeasurementText();
        }

        private void UpdatePropertiesFromSignal()
        {
            // The colon is appended so the title reads as a label.
            Title = _measurementSignal.Title + ":";
            _unit = _measurementSignal.Unit;
            _numberFormat = _measurementSignal.NumberFormat;
        }

        private void InitializeEssentialParameters()
        {
            _mdcSourceParameter = _deviceModel.GetParameter<IMdcSourceParameter>();
            _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;
            // Runs before the scale factor is assigned, because that assignment rebuilds the text
            // and reads this flag.
            UpdateIfAdditionalPressureValuesShouldBeShown();

            _pressureDescriptorParameter = _deviceModel.GetParameter<IProcessValuePressureDescriptorParameter>();
            _temperatureDescriptorParameter = _deviceModel.GetParameter<IProcessValueTemperatureDescriptorParameter>();

            _pressureDescriptorParameter.ValueChanged += DescriptorParameter_ValueChanged;
            _temperatureDescriptorParameter.ValueChanged += DescriptorParameter_ValueChanged;

            UpdateScaleFactorByDescriptionParameters();
        }

        private void UpdateScaleFactorByDescriptionParameters()
        {
            // Both casts throw InvalidCastException if a descriptor's ActualDeviceState is not a
            // DeviceStateWithUnitAndScaleExponent.
            DeviceStateWithUnitAndScaleExponent pressureUnitState = (DeviceStateWithUnitAndScaleExponent)_pressureDescriptorParameter.ActualDeviceState;
            DeviceStateWithUnitAndScaleExponent temperatureUnitState = (DeviceStateWithUnitAndScaleExponent)_temperatureDescriptorParameter.ActualDeviceState;

            // Every source state other than Pressure uses the temperature descriptor's scale
            // factor.
            ScaleFactor = _mdcSourceParameter.IsStateActive(MdcSourceParameter.States.Pressure)
                ? pressureUnitState.ScaleFactor
                : temperatureUnitState.ScaleFactor;
        }

        private void UpdateIfAdditionalPressureValuesShouldBeShown()
        {
            _showAdditionalPressureValues = _mdcSourceParameter.IsStateActive(MdcSourceParameter.States.Pressure);
        }

        private void DescriptorParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            UpdateScaleFactorByDescriptionParameters();
        }

        private void MeasurementSignal_Signaled(object? sender, NumericSignaledEventArgs e)
        {
            // Kept so that later scale or source changes can reformat the value without waiting
            // for a new signal.
            _lastValue = e.ScaledValue;
            UpdateMeasurementText();
        }

        private void MdcSourceParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            // The flag must be updated first: the scale factor assignment that follows rebuilds
            // every text from it.
            UpdateIfAdditionalPressureValuesShouldBeShown();
            UpdateScaleFactorByDescriptionParameters();
        }

        private void UpdateMeasurementText()
        {
            string unitDescription = _unit.GetDescription();

            // Example: _lastValue 2.5 with ScaleFactor 10 gives 25, formatted with _numberFormat,
            // then a space and the unit description.
            MeasurementValueText = double.IsNaN(_lastValue)
                ? InvalidValueText + " " + unitDescription
                : (_lastValue * ScaleFactor).ToNumberString(_numberFormat) + " " + unitDescription;

            if (_showAdditionalPressureValues)
            {
                UpdatePressureValueInPascalText();
                UpdatePressureValueInPsiText();
            }
            else
            {
                // Nulls rather than placeholders, so the view receives no pressure values for a
                // non-pressure source.
                PressureValueInPascalText = null;
                PressureValueInPsiText = null;
            }
        }

        private void UpdatePressureValueInPascalText()
        {
            string unitDescription = Unit.Pascal.GetDescription();

            PressureValueInPascalText = double.IsNaN(_lastValue)
                ? InvalidValueText + " " + unitDescription
                : PP20xIolDeviceModelBase.ConvertBarToPascal(_lastValue * ScaleFactor).ToNumberString(NumberFormat.TwoDecimal) + " " + unitDescription;
        }

        private void UpdatePressureValueInPsiText()
        {
            string unitDescription = Unit.Psi.GetDescription();

            // Here the scale factor multiplies after conversion, and the format is read live from
            // the signal instead of the cached _numberFormat.
            PressureValueInPsiText = double.IsNaN(_lastValue)
                ? InvalidValueText + " " + unitDescription
                : (PP20xIolDeviceModelBase.ConvertBarToPsi(_lastValue) * ScaleFactor).ToNumberString(
                    _measurementSignal.NumberFormat) + " " + unitDescription;
        }
    }
}
