using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The information direction of SRDO 1 (CiA 304): 1 while the SRDO is sent, 0 while it is not.
/// </summary>
public class Srdo1InformationDirectionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo1InformationDirectionParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Srdo1InformationDirectionParameter>
        {
            Id = "1301_01_Information direction", Title = "Information direction"
        };
    }
}
