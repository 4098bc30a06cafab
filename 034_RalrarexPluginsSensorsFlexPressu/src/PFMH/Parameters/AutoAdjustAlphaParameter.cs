/*
 * Declares the float parameter "AutoAdjustAlpha", titled "Sensor gain", which the builder limits
 * to between 0.8 and 1.2.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class AutoAdjustAlphaParameter : FloatParameterDecoratorBase
{
    public AutoAdjustAlphaParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<AutoAdjustAlphaParameter>()
            .WithVariableId("AutoAdjustAlpha")
            .WithTitle("Sensor gain")
            .WithMinLimit(0.8)
            .WithMaxLimit(1.2);
    }
}
