using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    /// <summary>
    /// Selects the digital input's mode from subindex 13 of the output settings variable.
    /// </summary>
    public class DigitalInputModeParameter : StateParameterDecoratorBase, IDigitalInputModeParameter
    {
        /// <summary>
        /// The enum numbers are not the device values. The builder maps them, so adding a state
        /// means adding both an enum member and a WithState call.
        /// </summary>
        public enum States
        {
            [Description("Teach-In")]
            TeachIn = 0,
            None = 1,
            Trigger = 2,
            Synchronization = 3,
            Multiplexing = 4,
        }

        public DigitalInputModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Device value 0 maps to None and 1 maps to TeachIn, the reverse of their enum numbers.
        /// Values 2 to 4 match their enum numbers.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new StateParameterBuilder<DigitalInputModeParameter>()
                                                                   .WithVariableId("V_OutputSettings")
                                                                   .WithSubIndex(13)
                                                                   .WithState(new DeviceState(0, States.None))
                                                                   .WithState(new DeviceState(1, States.TeachIn))
                                                                   .WithState(new DeviceState(2, States.Trigger))
                                                                   .WithState(new DeviceState(3, States.Synchronization))
                                                                   .WithState(new DeviceState(4, States.Multiplexing));
    }
}
