/*
 * Holds a virtual long parameter whose value selects Celsius or Fahrenheit, and mirrors that
 * choice into the Unit it provides. The constructor sets the unit once from the current value and
 * then follows every ValueChanged event of the wrapped parameter. The LRV parameters read it as a
 * source to pick their unit and converters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using System;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

public class TemperatureUnitVirtualParameter : LongParameterDecoratorBase, IVirtualParameter, IUnitProvidingParameter
{
    private readonly ILongParameter _parameter;

    public TemperatureUnitVirtualParameter(ILongParameter parameter) : base(parameter)
    {
        _parameter = parameter;
        UpdateUnit(_parameter.Value);
        _parameter.ValueChanged += Parameter_ValueChanged;
    }

    public override void Dispose()
    {
        // Detaching the handler before base disposal stops the wrapped parameter from keeping this
        // object alive and updating its Unit after disposal.
        _parameter.ValueChanged -= Parameter_ValueChanged;
        base.Dispose();
    }

    public enum States
    {
        [Description("°C")]
        Celsius = 0,

        [Description("°F")]
        Fahrenheit = 1,
    }

    private void UpdateUnit(long value)
    {
        // Only 0 counts as Celsius, and every other value maps to Fahrenheit, including values
        // outside the enum.
        if ((States)value is States.Celsius)
            Unit = Unit.Celsius;
        else
            Unit = Unit.Fahrenheit;
    }

    private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateUnit(Convert.ToInt32(e.Value));
    }

    public static IDeviceParameterBuilder GetBuilder()
        => new VirtualLongParameterBuilder<TemperatureUnitVirtualParameter>()
            .WithVariableId(nameof(TemperatureUnitVirtualParameter))
            .WithTitle("Temperature Unit")
            .WithStates<TemperatureUnitVirtualParameter.States>();
}
