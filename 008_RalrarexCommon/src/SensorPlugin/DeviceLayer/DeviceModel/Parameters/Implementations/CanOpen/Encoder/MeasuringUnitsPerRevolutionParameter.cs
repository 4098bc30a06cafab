using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The measuring units per revolution of a rotary encoder (object 6001h of CiA 406), which scale its position while scaling is on.
/// </summary>
public class MeasuringUnitsPerRevolutionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IMeasuringUnitsPerRevolutionParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<MeasuringUnitsPerRevolutionParameter>
        {
            Id = "6001_Measuring units per revolution", Title = "Measuring units per revolution"
        };
    }
}
