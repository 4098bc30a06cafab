/*
 * Models the teach polarity of input/output 3 as a state parameter with two members, each
 * registered in the builder with a display label.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class InputOutput3TeachPolarityParameter : StateParameterDecoratorBase, IInputOutput3TeachPolarityParameter
    {
        /// <summary>
        /// HighActive is 0 and LowActive is 1, matching the device numbers paired with them below.
        /// </summary>
        public enum States
        {
            HighActive = 0,
            LowActive = 1,
        }

        public InputOutput3TeachPolarityParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Each DeviceState also gets a third argument, Normal for HighActive and Inverted for
        /// LowActive. The value sits at sub-index 76 of V_InputOutput3TeachPolarity.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new StateParameterBuilder<InputOutput3TeachPolarityParameter>()
                                                                   .WithVariableId("V_InputOutput3TeachPolarity")
                                                                   .WithSubIndex(76)
                                                                   .WithState(new DeviceState(0, States.HighActive, "Normal"))
                                                                   .WithState(new DeviceState(1, States.LowActive, "Inverted"));
    }
}
