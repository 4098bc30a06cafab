/*
 * Describes output 2's pin function as a six-state parameter over a StateParameter, built on
 * OutputPinFunctionParameterBase. The builder maps raw values 0 to 5 to switching or analog
 * output, each driven by temperature, flow or a remote value. The four query methods each test one
 * analog or remote state through the inherited IsStateActive.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2PinFunctionParameter : OutputPinFunctionParameterBase, IOutput2PinFunctionParameter
    {
        public Output2PinFunctionParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// For example, the builder maps raw value 2 to AnalogOutputTemperature, so this is the
        /// query that matches a device reporting 2.
        /// </summary>
        public bool IsAnalogTemperatureActive()
        {
            return IsStateActive(States.AnalogOutputTemperature);
        }

        public bool IsAnalogFlowActive()
        {
            return IsStateActive(States.AnalogOutputFlow);
        }

        /// <summary>
        /// Remote switching is raw value 4 and remote analog is raw value 5, one above it.
        /// </summary>
        public bool IsSwitchingRemoteActive()
        {
            return IsStateActive(States.SwitchingOutputRemote);
        }

        public bool IsAnalogRemoteActive()
        {
            return IsStateActive(States.AnalogOutputRemote);
        }

        /// <summary>
        /// States are added one at a time with WithState, in raw-value order from 0 to 5. The first
        /// two, switching by temperature and switching by flow, have no query method in this class.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.StateParameterBuilder<Output2PinFunctionParameter>()
                .WithVariableId("V_A2_PinFunction")
                .WithTitle("Pin function")
                .WithSubIndex(65)
                .WithState(new DeviceState(
                    0,
                    States.SwitchingOutputTemperature,
                    null))
                .WithState(new DeviceState(
                    1,
                    States.SwitchingOutputFlow,
                    null))
                .WithState(new DeviceState(
                    2,
                    States.AnalogOutputTemperature,
                    null))
                .WithState(new DeviceState(
                    3,
                    States.AnalogOutputFlow,
                    null))
                .WithState(new DeviceState(
                    4,
                    States.SwitchingOutputRemote,
                    null))
                .WithState(new DeviceState(
                    5,
                    States.AnalogOutputRemote,
                    null));
        }
    }
}
