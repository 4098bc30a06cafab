using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

/// <summary>
/// The input delay of SIO 1 in milliseconds, on sub-index 4 of V_DIDOSettings like the older
/// Parameter.InputOutput.Sios.Sio1InputDelayParameter.
/// </summary>
public class Sio1InputDelayParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISio1InputDelayParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Sio1InputDelayParameter>
        {
            Id = "V_DIDOSettings", SubIndex = 4, Title = "Input delay", Unit = Unit.Millisecond
        };
    }
}
