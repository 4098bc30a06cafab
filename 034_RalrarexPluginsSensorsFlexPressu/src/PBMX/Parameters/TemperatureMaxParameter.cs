using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// Fixed upper temperature limit, given in whatever temperature unit is currently selected.
/// </summary>
public class TemperatureMaxParameter : CalculatedFloatParameterDecoratorBase
{
    public TemperatureMaxParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc =
                new Func<ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter>, double>(
                    CalcScaledValueFunc);
    }

    /// <summary>
    /// Returns 85 when the unit is Celsius and 185 for every other unit state.
    /// </summary>
    private double CalcScaledValueFunc(ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        return this.GetSourceParameter<TemperatureUnitParameter>().ActualStateFlag is TemperatureUnitParameter.States.Celsius ? 85 : 185;
    }

    /// <summary>
    /// Has no variable id because the value is calculated and not read from the device.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new CalculatedFloatParameterBuilder<TemperatureMaxParameter>()
            .WithTitle("Temperature range max")
        ;
}
