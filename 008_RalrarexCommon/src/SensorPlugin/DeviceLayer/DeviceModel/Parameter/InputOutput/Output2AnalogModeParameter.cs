/*
 * Presents output 2's analog mode as a two-state parameter, voltage or current, on top of a
 * StateParameter. The builder maps raw value 0 to Voltage and 1 to Current. The two query methods
 * ask the inherited IsStateActive whether the matching state is the active one.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2AnalogModeParameter : StateParameterDecoratorBase, IOutput2AnalogModeParameter
    {
        public Output2AnalogModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// For example, a raw device value of 1 maps to States.Current through the builder, so this
        /// is the query that matches it.
        /// </summary>
        public bool IsCurrentActive()
        {
            return IsStateActive(States.Current);
        }

        public bool IsVoltageActive()

        {
            return IsStateActive(States.Voltage);
        }

        /// <summary>
        /// Both states are passed in a single WithOverwritingStates call rather than added one by
        /// one with WithState.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.StateParameterBuilder<Output2AnalogModeParameter>()
                .WithVariableId("V_A2_AnalogMode")
                .WithSubIndex(131)
                .WithTitle("Mode")
                .WithOverwritingStates(new[]
                {
                    new DeviceState(
                        0,
                        States.Voltage,
                        null),
                    new DeviceState(
                        1,
                        States.Current,
                        null)
                });
        }

        /// <summary>
        /// Member values equal the raw values used in the builder, and each System.ComponentModel
        /// Description attribute attaches the signal range text to its member.
        /// </summary>
        public enum States
        {
            [Description("Voltage [0..10 V]")]
            Voltage = 0,
            [Description("Current [4..20 mA]")]
            Current = 1
        }
    }
}
