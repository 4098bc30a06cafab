/*
 * Declares the float parameter that carries the measured pressure under variable id
 * "Pressure_ReadOut". The decorator adds nothing beyond its base, and its builder sets only the
 * id, the title and the number format, with no limits.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class PressureReadOutParameter : FloatParameterDecoratorBase
{
    public PressureReadOutParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<PressureReadOutParameter>()
        .WithVariableId("Pressure_ReadOut")
        .WithTitle("Measured pressure")
        .WithNumberFormat(NumberFormat.DynamicDecimalWithSiPrefixes);
}
