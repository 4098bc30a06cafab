using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The offset an encoder adds to its position (object 6509h of CiA 406), set by the preset.
/// </summary>
public class OffsetParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<OffsetParameter>
        {
            Id = "6509_Offset value", Title = "Offset"
        };
    }
}
