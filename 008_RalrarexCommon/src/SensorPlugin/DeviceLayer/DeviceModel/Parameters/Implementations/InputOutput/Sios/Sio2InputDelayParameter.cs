using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

/// <summary>
/// The input delay of SIO 2 in milliseconds, on sub-index 14 of V_DIDOSettings (SIO 1's shifted
/// by 10) like the older Parameter.InputOutput.Sios.Sio2InputDelayParameter.
/// </summary>
public class Sio2InputDelayParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISio2InputDelayParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Sio2InputDelayParameter>
        {
            Id = "V_DIDOSettings", SubIndex = 14, Title = "Input delay", Unit = Unit.Millisecond
        };
    }
}
