using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The COB-ID of the normal frame of SRDO 1 (object 1301h sub-index 5 of CiA 304).
/// </summary>
public class Srdo1CobId1Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo1CobId1Parameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo1CobId1Parameter>
        {
            Id = "1301_05_COB-ID 1", Title = "COB-ID 1"
        };
    }
}
