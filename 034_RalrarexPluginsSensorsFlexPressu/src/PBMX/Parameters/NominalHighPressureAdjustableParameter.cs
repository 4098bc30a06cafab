/*
 * Declares the stored adjustable full-scale pressure as a long parameter with no factor or format.
 * NominalHighPressureAdjustableCalculatedParameter reads and writes its ScaledValue through the
 * pressure unit and exponent.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class NominalHighPressureAdjustableParameter: LongParameterDecoratorBase
{
    public NominalHighPressureAdjustableParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<NominalHighPressureAdjustableParameter>()
            .WithVariableId("FS pressure point adjustable")
            .WithTitle("High pressure");
    }
}
