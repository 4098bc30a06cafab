using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The COB-ID of the normal frame of SRDO 3 (object 1303h sub-index 5 of CiA 304).
/// </summary>
public class Srdo3CobId1Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo3CobId1Parameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo3CobId1Parameter>
        {
            Id = "1303_05_COB-ID 1", Title = "COB-ID 1"
        };
    }
}
