/*
 * Decorates a long parameter as the lateral 16-bit slope operating parameter, built through the
 * shared base builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 16-bit lateral slope operating parameter (object 6021h of CiA 410).
/// </summary>
public class SlopeLateral16OperatingParameterParameter(LongParameter parameter) : SlopeOperatingParameterParameterBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The base adds states 0 to 3, so a read of 2 shows as scaling only.
        return CreateBuilder<SlopeLateral16OperatingParameterParameter>("6021_Slope lateral16 operating parameter", "Operating parameter (16 bit)");
    }
}
