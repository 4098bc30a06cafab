/*
 * Declares a measured-pressure float on variable id "Scaled_Pressure_ReadOut", wrapped by the raw
 * pressure-scale decorator base rather than the plain float decorator. Its title is the same as
 * that of the other read-out parameters, so only the variable id tells them apart.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class PressureReadOutScaledParameter : RawPScaleFloatParameterDecoratorBase
{
    public PressureReadOutScaledParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<PressureReadOutScaledParameter>()
        .WithVariableId("Scaled_Pressure_ReadOut")
        .WithTitle("Measured pressure")
        .WithNumberFormat(NumberFormat.DynamicDecimalWithSiPrefixes);
}
