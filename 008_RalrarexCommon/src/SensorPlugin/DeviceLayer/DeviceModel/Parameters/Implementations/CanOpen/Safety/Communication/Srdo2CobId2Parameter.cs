using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The COB-ID of the inverted frame of SRDO 2 (object 1302h sub-index 6 of CiA 304).
/// </summary>
public class Srdo2CobId2Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo2CobId2Parameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo2CobId2Parameter>
        {
            Id = "1302_06_COB-ID 2", Title = "COB-ID 2"
        };
    }
}
