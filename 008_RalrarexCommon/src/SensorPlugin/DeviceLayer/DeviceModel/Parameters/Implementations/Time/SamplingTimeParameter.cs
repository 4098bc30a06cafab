/*
 * Exposes the sampling time as a long parameter wrapped by the decorator base, read from sub-index
 * 4 of "V_OperationMode".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;

public class SamplingTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISamplingTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // No unit or update interval is set, so both come from the builder's defaults.
        return new LongParameterBuilder<SamplingTimeParameter>
        {
            Id = "V_OperationMode",
            SubIndex = 4,
            Title = "Sampling time"
        };
    }
}
