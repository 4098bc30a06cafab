using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// Fixed lower temperature limit, unlike the maximum, with no dependence on the temperature unit.
/// </summary>
public class TemperatureMinParameter : CalculatedFloatParameterDecoratorBase
{
    public TemperatureMinParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc =
                new Func<ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter>, double>(this.CalcScaledValueFunc)
            ;
    }

    /// <summary>
    /// Always returns -40, whatever the argument or the selected unit.
    /// </summary>
    private double CalcScaledValueFunc(ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        return -40;
    }

    /// <summary>
    /// Has no variable id because the value is calculated here, not read from the device.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new CalculatedFloatParameterBuilder<TemperatureMinParameter>()
            .WithTitle("Temperature range min")
        ;
}
