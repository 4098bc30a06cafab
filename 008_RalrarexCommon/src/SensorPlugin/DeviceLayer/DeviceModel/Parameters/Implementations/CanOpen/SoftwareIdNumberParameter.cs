using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;

/// <summary>
/// The identification number of the device's software. The object's index is not in the code; it
/// is this program's own choice.
/// </summary>
public class SoftwareIdNumberParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SoftwareIdNumberParameter>
        {
            Id = "2602_Software ID number", Title = "Software ID number"
        };
    }
}
