using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

/// <summary>
/// The function of SIO 2, on sub-index 12 of V_DIDOSettings (SIO 1's shifted by 10) like the older
/// Parameter.InputOutput.Sios.Sio2FunctionSelectionParameter.
/// </summary>
public class Sio2FunctionSelectionParameter(LongParameter parameter) : SioFunctionSelectionParameterBase(parameter), ISio2FunctionSelectionParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Sio2FunctionSelectionParameter>
        {
            Id = "V_DIDOSettings", SubIndex = 12, Title = "Function selection"
        };
    }
}
