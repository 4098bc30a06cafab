using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The refresh time (safeguard cycle time, SCT) of SRDO 1 in milliseconds (object 1301h sub-index 2
/// of CiA 304).
/// </summary>
public class Srdo1RefreshTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo1RefreshTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo1RefreshTimeParameter>
        {
            Id = "1301_02_Refresh time", Title = "Refresh time"
        };
    }
}
