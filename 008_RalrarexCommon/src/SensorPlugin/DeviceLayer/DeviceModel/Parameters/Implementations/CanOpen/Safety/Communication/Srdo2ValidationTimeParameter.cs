using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The validation time (SRVT) of SRDO 2 in milliseconds: how long the inverted frame may follow the
/// normal one (object 1302h sub-index 3 of CiA 304).
/// </summary>
public class Srdo2ValidationTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo2ValidationTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo2ValidationTimeParameter>
        {
            Id = "1302_03_Validation time", Title = "Validation time"
        };
    }
}
