using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The manufacturer's own copy of the counting direction, which changes with the position
/// direction (the device model names each a dependent of the other). Its index is this program's
/// own choice, as the position direction's.
/// </summary>
public class LorsavoPositionDirectionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<LorsavoPositionDirectionParameter>()
            .WithVariableId("2101_Lorsavo position direction")
            .WithTitle("Counting direction (manufacturer)")
            .WithState(0, PositionDirectionParameter.States.DirectionIncreasing)
            .WithState(1, PositionDirectionParameter.States.DirectionDecreasing);
    }
}
