using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The counting direction of an encoder and the resolution it counts in. With double or
/// quadruple resolution the position and speed resolutions are fixed; while the device finds no
/// scaling factors or its direction is invalid, the position and speed take fallback factors.
/// The object's index and its values are not in the code (the plugins name neither); they are
/// this program's own choice.
/// </summary>
public class PositionDirectionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IPositionDirectionParameter
{
    public enum States
    {
        [Description("Increasing")]
        DirectionIncreasing = 0,

        [Description("Decreasing")]
        DirectionDecreasing = 1,

        [Description("Increasing, double resolution")]
        DirectionDoubleResolution = 2,

        [Description("Increasing, quadruple resolution")]
        DirectionQuadrupleResolution = 4,

        [Description("No scaling factors found")]
        NoFactorsFound = 254,

        [Description("Invalid direction")]
        InvalidDirection = 255
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PositionDirectionParameter>()
            .WithVariableId("2100_Position direction")
            .WithTitle("Counting direction")
            .WithState(0, States.DirectionIncreasing)
            .WithState(1, States.DirectionDecreasing)
            .WithState(2, States.DirectionDoubleResolution)
            .WithState(4, States.DirectionQuadrupleResolution)
            .WithState(254, States.NoFactorsFound)
            .WithState(255, States.InvalidDirection);
    }
}
