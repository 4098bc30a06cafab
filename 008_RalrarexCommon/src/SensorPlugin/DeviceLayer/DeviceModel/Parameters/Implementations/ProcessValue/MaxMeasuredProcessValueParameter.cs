using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;

/// <summary>
/// The highest process value measured: sub-index 3 of the process value variable, where
/// MaxProcessValueParameter reads it too.
/// </summary>
public class MaxMeasuredProcessValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IMaxMeasuredProcessValueParameter
{
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<MaxMeasuredProcessValueParameter>()
            .WithVariableId(VariableIdentifier.V_PV1)
            .WithSubIndex(3)
            .WithUpdateIntervalMs(1000)
            .WithTitle("Max. process value");
}
