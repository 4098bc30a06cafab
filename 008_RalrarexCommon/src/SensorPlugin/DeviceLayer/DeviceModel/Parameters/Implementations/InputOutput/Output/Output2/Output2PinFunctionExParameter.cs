/*
 * Decorates the long parameter V_A2_PinFunction, which picks the role of output 2, and adds
 * queries for its analog and remote states on top of the shared pin function base. GetBuilder
 * lists seven raw values, 0 through 6. That list matches Output2PinFunctionParameter except for
 * value 6, SwitchingOutputFlowUnstable. Both classes implement IOutput2PinFunctionParameter, so
 * either one can fill that role.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

public class Output2PinFunctionExParameter : OutputPinFunctionParameterBase, IOutput2PinFunctionParameter
{
    public Output2PinFunctionExParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Each query hands one States member to IsStateActive and returns its answer. The switching
    /// temperature, switching flow and unstable flow states have no query of their own here.
    /// </summary>
    public bool IsAnalogTemperatureActive() { return this.IsStateActive(States.AnalogOutputTemperature); }

    public bool IsAnalogFlowActive() { return this.IsStateActive(States.AnalogOutputFlow); }

    public bool IsSwitchingRemoteActive() { return this.IsStateActive(States.SwitchingOutputRemote); }

    public bool IsAnalogRemoteActive() { return this.IsStateActive(States.AnalogOutputRemote); }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // For example, a device value of 6 resolves to SwitchingOutputFlowUnstable in this
        // builder, while the plain variant declares no state for 6.
        return new LongParameterBuilder<Output2PinFunctionExParameter>()
            .WithVariableId("V_A2_PinFunction")
            .WithTitle("Pin function")
            .WithState(new DeviceState(0, States.SwitchingOutputTemperature))
            .WithState(new DeviceState(1, States.SwitchingOutputFlow))
            .WithState(new DeviceState(2, States.AnalogOutputTemperature))
            .WithState(new DeviceState(3, States.AnalogOutputFlow))
            .WithState(new DeviceState(4, States.SwitchingOutputRemote))
            .WithState(new DeviceState(5, States.AnalogOutputRemote))
            .WithState(new DeviceState(6, States.SwitchingOutputFlowUnstable));
    }
}
