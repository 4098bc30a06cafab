using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Conversion
{
    /// <summary>
    /// Converts a temperature the device keeps in °C into the unit selected on the device (its
    /// unit selection parameter) and back. Without a selected temperature unit the value stays as
    /// it is.
    /// </summary>
    public abstract class TemperatureUnitBasedConverterBase<T> : IParameterBasedValueConverter<T>
    {
        private IUnitSelectionStateParameter _unitParameter;

        public event EventHandler ConversionChanged;

        public void InjectParameters(IEnumerable<IDeviceParameter> parameters)
        {
            if (_unitParameter != null)
            {
                _unitParameter.ValueChanged -= UnitParameter_ValueChanged;
            }

            _unitParameter = parameters.OfType<IUnitSelectionStateParameter>().FirstOrDefault();
            if (_unitParameter != null)
            {
                _unitParameter.ValueChanged += UnitParameter_ValueChanged;
            }
        }

        public abstract T Convert(T value);

        public abstract T ConvertBack(T value);

        /// <summary>
        /// The selected unit when it is a temperature unit, else °C (no conversion).
        /// </summary>
        protected Unit SelectedUnit
        {
            get
            {
                var unit = _unitParameter?.GetSelectedUnit() ?? Unit.None;
                return unit is Unit.Fahrenheit or Unit.Kelvin ? unit : Unit.Celsius;
            }
        }

        protected double ToSelectedUnit(double celsius) => UnitConverter.ConvertUnit(celsius, Unit.Celsius, SelectedUnit);

        protected double FromSelectedUnit(double value) => UnitConverter.ConvertUnit(value, SelectedUnit, Unit.Celsius);

        private void UnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            ConversionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A temperature signal's value in the selected unit.
    /// </summary>
    public class TemperatureUnitBasedDoubleConverter : TemperatureUnitBasedConverterBase<double>
    {
        public override double Convert(double value) => ToSelectedUnit(value);

        public override double ConvertBack(double value) => FromSelectedUnit(value);
    }

    /// <summary>
    /// A temperature parameter's value in the selected unit; an unread value stays null.
    /// </summary>
    public class TemperatureUnitBasedNullableFloatConverter : TemperatureUnitBasedConverterBase<float?>
    {
        public override float? Convert(float? value) => value.HasValue ? (float)ToSelectedUnit(value.Value) : null;

        public override float? ConvertBack(float? value) => value.HasValue ? (float)FromSelectedUnit(value.Value) : null;
    }

    /// <summary>
    /// A temperature difference (a hysteresis width) in the selected unit: scaled, not shifted
    /// (1 K is 1 °C, 1.8 °F).
    /// </summary>
    public class TemperatureUnitBasedHysteresisWidthConverter : TemperatureUnitBasedConverterBase<float?>
    {
        public override float? Convert(float? value) => value.HasValue ? (float)(ToSelectedUnit(value.Value) - ToSelectedUnit(0)) : null;

        public override float? ConvertBack(float? value) => value.HasValue ? (float)(FromSelectedUnit(value.Value) - FromSelectedUnit(0)) : null;
    }
}
