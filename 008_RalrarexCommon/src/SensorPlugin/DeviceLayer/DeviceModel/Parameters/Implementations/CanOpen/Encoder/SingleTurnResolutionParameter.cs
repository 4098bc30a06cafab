using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The physical resolution of one revolution of a rotary encoder (object 6501h of CiA 406).
/// </summary>
public class SingleTurnResolutionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SingleTurnResolutionParameter>
        {
            Id = "6501_Single-turn resolution", Title = "Single-turn resolution"
        };
    }
}
