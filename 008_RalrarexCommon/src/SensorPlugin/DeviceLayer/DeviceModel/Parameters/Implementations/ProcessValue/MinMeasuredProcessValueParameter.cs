using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;

/// <summary>
/// The lowest process value measured: sub-index 2 of the process value variable, where
/// MinProcessValueParameter reads it too.
/// </summary>
public class MinMeasuredProcessValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IMinMeasuredProcessValueParameter
{
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<MinMeasuredProcessValueParameter>()
            .WithVariableId(VariableIdentifier.V_PV1)
            .WithSubIndex(2)
            .WithUpdateIntervalMs(1000)
            .WithTitle("Min. process value");
}
