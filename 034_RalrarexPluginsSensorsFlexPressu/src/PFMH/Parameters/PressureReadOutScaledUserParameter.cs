/*
 * Declares a measured-pressure float bound to "Scaled_Pressure_User_ReadOut". It has the same
 * shape as the scaled read-out parameter: a float wrapped by the raw pressure-scale decorator
 * base, titled "Measured pressure", with dynamic SI-prefix formatting. No limits are set, and the
 * class adds no behaviour of its own.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class PressureReadOutScaledUserParameter : RawPScaleFloatParameterDecoratorBase
{
    public PressureReadOutScaledUserParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<PressureReadOutScaledUserParameter>()
        .WithVariableId("Scaled_Pressure_User_ReadOut")
        .WithTitle("Measured pressure")
        .WithNumberFormat(NumberFormat.DynamicDecimalWithSiPrefixes);
}
