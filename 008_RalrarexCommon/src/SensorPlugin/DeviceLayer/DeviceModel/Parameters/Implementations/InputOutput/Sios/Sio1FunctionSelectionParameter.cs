/*
 * Wraps a long device parameter as SIO 1's function selection; the state checks such as
 * IsSsc1Active come from SioFunctionSelectionParameterBase, and the static builder tells the
 * device model where to find the value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

/// <summary>
/// The function of SIO 1, on sub-index 2 of V_DIDOSettings like the older
/// Parameter.InputOutput.Sios.Sio1FunctionSelectionParameter.
/// </summary>
public class Sio1FunctionSelectionParameter(LongParameter parameter) : SioFunctionSelectionParameterBase(parameter), ISio1FunctionSelectionParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // SIO 2's builder uses the same Id and Title, so only SubIndex, 2 here against 12, keeps
        // the two selections apart.
        return new LongParameterBuilder<Sio1FunctionSelectionParameter>
        {
            Id = "V_DIDOSettings", SubIndex = 2, Title = "Function selection"
        };
    }
}
