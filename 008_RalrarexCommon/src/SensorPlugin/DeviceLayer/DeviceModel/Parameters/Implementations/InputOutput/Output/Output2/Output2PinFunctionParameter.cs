/*
 * Decorates the long parameter V_A2_PinFunction, which selects the role of output 2, and adds
 * queries for its analog and remote states on the shared pin function base. GetBuilder declares
 * six raw values, 0 through 5. This is the same list as Output2PinFunctionExParameter without
 * value 6.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

public class Output2PinFunctionParameter : OutputPinFunctionParameterBase, IOutput2PinFunctionParameter
{
    public Output2PinFunctionParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Each method passes one States member to IsStateActive and returns the result. Values 0 and
    /// 1, SwitchingOutputTemperature and SwitchingOutputFlow, have no dedicated query.
    /// </summary>
    public bool IsAnalogTemperatureActive() { return this.IsStateActive(States.AnalogOutputTemperature); }

    public bool IsAnalogFlowActive() { return this.IsStateActive(States.AnalogOutputFlow); }

    public bool IsSwitchingRemoteActive() { return this.IsStateActive(States.SwitchingOutputRemote); }

    public bool IsAnalogRemoteActive() { return this.IsStateActive(States.AnalogOutputRemote); }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Values pair with states in order: 0 and 1 are the switching temperature and flow states,
        // 2 and 3 the analog temperature and flow states, and 4 and 5 the remote switching and
        // remote analog states.
        return new LongParameterBuilder<Output2PinFunctionParameter>()
            .WithVariableId("V_A2_PinFunction")
            .WithTitle("Pin function")
            .WithState(new DeviceState(0, States.SwitchingOutputTemperature))
            .WithState(new DeviceState(1, States.SwitchingOutputFlow))
            .WithState(new DeviceState(2, States.AnalogOutputTemperature))
            .WithState(new DeviceState(3, States.AnalogOutputFlow))
            .WithState(new DeviceState(4, States.SwitchingOutputRemote))
            .WithState(new DeviceState(5, States.AnalogOutputRemote));
    }
}
