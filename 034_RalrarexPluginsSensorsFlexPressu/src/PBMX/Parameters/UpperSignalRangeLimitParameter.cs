/*
 * Holds the upper measuring range limit as a raw device long; factor 0.001 gives the scaled value,
 * so raw 25000 shows as 25.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class UpperSignalRangeLimitParameter: LongParameterDecoratorBase
{
    public UpperSignalRangeLimitParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The calculated upper limit reads and writes this ScaledValue and scales this limiter's
        // Max by Factor.
        return new LongParameterBuilder<UpperSignalRangeLimitParameter>()
            .WithVariableId("Upper measuring range limitation")
            .WithTitle("Upper limitation")
            .WithNumberFormat(NumberFormat.DynamicDecimal)
            .WithFactor(0.001);
    }
}
