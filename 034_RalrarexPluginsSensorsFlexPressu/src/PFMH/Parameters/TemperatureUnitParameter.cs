/*
 * Keeps the parameter's Unit in step with the selected temperature state: a ValueChanged handler,
 * added at construction and removed on Dispose, sets the unit each time the value changes.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

/// <summary>
/// Device temperature unit (Celsius or Fahrenheit); its Unit follows the selected state.
/// </summary>
public class TemperatureUnitParameter : LongParameterDecoratorBase, IUnitProvidingParameter
{
    public TemperatureUnitParameter(LongParameter parameter) : base(parameter)
    {
        ValueChanged += TemperatureUnitParameter_ValueChanged;
    }

    public override void Dispose()
    {
        // Detaches the handler added in the constructor, so the event no longer references this
        // instance after disposal.
        ValueChanged -= TemperatureUnitParameter_ValueChanged;
        base.Dispose();
    }

    private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Any value other than Fahrenheit, including one outside both states, maps to Celsius.
        Unit = Value == TemperatureUnit.Fahrenheit ? Unit.Fahrenheit : Unit.Celsius;
    }

    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<TemperatureUnitParameter>()
        .WithVariableId("Unit_Temperature")
        .WithTitle("Temperature unit")
        .WithStates<States>();

    /// <summary>
    /// State values are cast from TemperatureUnit.States, so they carry the same numbers as the
    /// shared unit type.
    /// </summary>
    public enum States
    {
        [Description("°C")]
        Celsius = (int)TemperatureUnit.States.Celsius,

        [Description("°F")]
        Fahrenheit = (int)TemperatureUnit.States.Fahrenheit
    }
}
