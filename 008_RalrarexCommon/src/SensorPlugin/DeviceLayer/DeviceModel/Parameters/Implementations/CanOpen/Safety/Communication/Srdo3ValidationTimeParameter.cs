using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The validation time (SRVT) of SRDO 3 in milliseconds: how long the inverted frame may follow the
/// normal one (object 1303h sub-index 3 of CiA 304).
/// </summary>
public class Srdo3ValidationTimeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo3ValidationTimeParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo3ValidationTimeParameter>
        {
            Id = "1303_03_Validation time", Title = "Validation time"
        };
    }
}
