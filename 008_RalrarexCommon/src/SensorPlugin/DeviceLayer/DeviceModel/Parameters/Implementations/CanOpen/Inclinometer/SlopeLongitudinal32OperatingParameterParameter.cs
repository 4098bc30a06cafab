/*
 * Decorates a long parameter as the longitudinal 32-bit slope operating parameter, using the
 * shared base builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 32-bit longitudinal slope operating parameter (object 6111h of CiA 410).
/// </summary>
public class SlopeLongitudinal32OperatingParameterParameter(LongParameter parameter) : SlopeOperatingParameterParameterBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Beyond this id and title, the base sets states 0 to 3; a value of 3 combines inversion
        // (bit 0) and scaling (bit 1).
        return CreateBuilder<SlopeLongitudinal32OperatingParameterParameter>("6111_Slope long32 operating parameter", "Operating parameter (32 bit)");
    }
}
