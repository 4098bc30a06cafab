/*
 * Decorates a long parameter as the lateral 32-bit slope operating parameter, built by the shared
 * base builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 32-bit lateral slope operating parameter (object 6121h of CiA 410).
/// </summary>
public class SlopeLateral32OperatingParameterParameter(LongParameter parameter) : SlopeOperatingParameterParameterBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only the id and title are set here; the base adds states 0 to 3, where 1 means inversion
        // alone.
        return CreateBuilder<SlopeLateral32OperatingParameterParameter>("6121_Slope lateral32 operating parameter", "Operating parameter (32 bit)");
    }
}
