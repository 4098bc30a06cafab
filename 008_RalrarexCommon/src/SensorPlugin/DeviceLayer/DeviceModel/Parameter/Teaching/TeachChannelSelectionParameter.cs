/*
 * Declares teach channel selection as a state parameter on sub-index 0 of V_TeachChannel. It lists
 * the channel, switch, output and set-point flags that a device's states can use. The builder
 * passes no overwriting states, so this file fixes only the flag names and their display text.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class TeachChannelSelectionParameter : StateParameterDecoratorBase, ITeachChannelSelectionParameter
    {
        public TeachChannelSelectionParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StateParameterBuilder<TeachChannelSelectionParameter>()
                .WithVariableId("V_TeachChannel")
                .WithSubIndex(0)
                .WithTitle("Teach channel selection");
        }

        /// <summary>
        /// Members are numbered implicitly from 0 in declaration order, so a flag inserted before
        /// existing ones changes their numbers. Each Description supplies the display text where it
        /// differs from the member name.
        /// </summary>
        public enum States
        {
            [Description("SSC 1")] Ssc1,
            [Description("SSC 2")] Ssc2,
            [Description("SSC 3")] Ssc3,
            [Description("Channel 1")] Channel1,
            [Description("Switch 1")] Switch1,
            [Description("Switch 2")] Switch2,
            [Description("Switch 1 & 2")] Switch1And2,
            /// <summary>
            /// DefaultSsc1 and Default are distinct members, even though one's display text names
            /// the other's meaning.
            /// </summary>
            [Description("Default (SSC 1)")] DefaultSsc1,
            Default,
            Disabled,
            [Description("Channel 2")] Channel2,
            [Description("Output channel 1")] OutputChannel1,
            [Description("Output channel 2")] OutputChannel2,
            /// <summary>
            /// Shown as Output 1 and Output 2, these are separate members from OutputChannel1 and
            /// OutputChannel2 above.
            /// </summary>
            [Description("Output 1")] OutputOne,
            [Description("Output 2")] OutputTwo,
            [Description("Set point 1")] SetPoint1,
            [Description("Set point 2")] SetPoint2,
            [Description("Single point")] SinglePoint,
            [Description("SP 1")] Sp1,
            [Description("SP 2")] Sp2,
            [Description("Two point")] TwoPoint,
            // The CleverLevel's teach of the sensor itself and of both switches at once.
            [Description("Sensor teach")] SensorTeach,
            [Description("Dual teach")] DualTeach,
            /// <summary>
            /// The Selrivan plugin's teach of every channel at once.
            /// </summary>
            [Description("All channels")]
            AllChannels
        }
    }
}
