namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

/// <summary>
/// Extended pin function of the first output, on the variable of the plain variant, adding
/// unstable-flow switching at the next raw value, as Output2PinFunctionExParameter does for the
/// second output.
/// </summary>
public class Output1PinFunctionExParameter : OutputPinFunctionParameterBase, IOutput1PinFunctionParameter
{
    public Output1PinFunctionExParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Output1PinFunctionExParameter>()
            .WithVariableId("V_A1_PinFunction")
            .WithTitle("Pin function")
            .WithSubIndex(64)
            .WithState(new DeviceState(0, States.SwitchingOutputTemperature))
            .WithState(new DeviceState(1, States.SwitchingOutputFlow))
            .WithState(new DeviceState(2, States.SwitchingOutputFlowUnstable));
    }
}
