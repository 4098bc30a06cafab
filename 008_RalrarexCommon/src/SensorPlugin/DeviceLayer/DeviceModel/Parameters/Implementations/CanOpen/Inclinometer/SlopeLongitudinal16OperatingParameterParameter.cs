/*
 * Decorates a long parameter as the longitudinal 16-bit slope operating parameter; its builder
 * comes from the shared base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The 16-bit longitudinal slope operating parameter (object 6011h of CiA 410).
/// </summary>
public class SlopeLongitudinal16OperatingParameterParameter(LongParameter parameter) : SlopeOperatingParameterParameterBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The base builder attaches the four states, so the value 0 reads as no inversion and no
        // scaling.
        return CreateBuilder<SlopeLongitudinal16OperatingParameterParameter>("6011_Slope long16 operating parameter", "Operating parameter (16 bit)");
    }
}
