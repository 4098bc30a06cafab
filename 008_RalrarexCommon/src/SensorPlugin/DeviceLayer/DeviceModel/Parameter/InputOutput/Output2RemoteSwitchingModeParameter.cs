/*
 * Presents output 2's remote switching mode as a two-state parameter, opened or closed, over a
 * StateParameter. The builder maps raw 0 to Opened and raw 1 to Closed.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2RemoteSwitchingModeParameter : StateParameterDecoratorBase, IOutput2RemoteSwitchingModeParameter
    {
        public Output2RemoteSwitchingModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Variable id V_A2_AnalogMode and sub-index 131 are the same as in
        /// Output2AnalogModeParameter. Only the state names differ, Opened and Closed in place of
        /// Voltage and Current.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.StateParameterBuilder<Output2RemoteSwitchingModeParameter>()
                .WithVariableId("V_A2_AnalogMode")
                .WithSubIndex(131)
                .WithTitle("Mode")
                .WithOverwritingStates(new[]
                {
                    new DeviceState(
                        0,
                        States.Opened,
                        null),
                    new DeviceState(
                        1,
                        States.Closed,
                        null)
                });
        }

        /// <summary>
        /// Values 0 and 1 equal the raw values in the builder, and unlike the analog mode states
        /// they carry no Description.
        /// </summary>
        public enum States
        {
            Opened = 0,
            Closed = 1
        }
    }
}
