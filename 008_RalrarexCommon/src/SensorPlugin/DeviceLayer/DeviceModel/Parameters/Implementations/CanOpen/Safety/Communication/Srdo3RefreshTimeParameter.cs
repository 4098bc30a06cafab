using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The refresh time (safeguard cycle time, SCT) of SRDO 3 in milliseconds (object 1303h sub-index 2
/// of CiA 304).
/// </summary>
public class Srdo3RefreshTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo3RefreshTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo3RefreshTimeParameter>
        {
            Id = "1303_02_Refresh time", Title = "Refresh time"
        };
    }
}
