using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Error;

/// <summary>
/// The device's error count, which plugin 038 attaches and the condition data group shows
/// (V_ErrorCount,
/// the IO-Link error count; no part names its variable, so the id is this build's).
/// </summary>
public class ErrorCountParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IErrorCountParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ErrorCountParameter>
        {
            Id = "V_ErrorCount", Title = "Error count"
        };
    }
}
