using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The refresh time (safeguard cycle time, SCT) of SRDO 2 in milliseconds (object 1302h sub-index 2
/// of CiA 304).
/// </summary>
public class Srdo2RefreshTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo2RefreshTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo2RefreshTimeParameter>
        {
            Id = "1302_02_Refresh time", Title = "Refresh time"
        };
    }
}
