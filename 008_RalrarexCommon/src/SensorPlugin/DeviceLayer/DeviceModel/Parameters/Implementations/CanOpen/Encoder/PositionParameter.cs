/*
 * Declares the long parameter for the encoder position and its builder, which sets only an Id and
 * a title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The position value of an encoder (object 6004h of CiA 406).
/// </summary>
public class PositionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The Id starts with the object index, 6004, followed by the object's name.
        return new LongParameterBuilder<PositionParameter>
        {
            Id = "6004_Position value", Title = "Position"
        };
    }
}
