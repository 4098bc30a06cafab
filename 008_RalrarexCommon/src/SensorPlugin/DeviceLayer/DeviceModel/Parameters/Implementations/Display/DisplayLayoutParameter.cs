/*
 * Describes the display layout as a state parameter on V_Display_Menu_Settings, sub-index 2,
 * beside the language at sub-index 1. GetBuilder pairs five consecutive raw values with the first
 * five States members. The enum also declares two further groups of members that this builder
 * never pairs. The constructor only forwards the wrapped StateParameter to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayLayoutParameter : StateParameterDecoratorBase, IDisplayLayoutParameter
    {
        public DisplayLayoutParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The raw values 0x12 to 0x16 (18 to 22) follow the first five members in order. For
            // example, 0x14, which is 20, selects ValueAndTempAndTag. Adding a layout means adding
            // a WithState pair here, since declaring an enum member alone gives it no raw value.
            return new StateParameterBuilder<DisplayLayoutParameter>()
                .WithVariableId("V_Display_Menu_Settings")
                .WithSubIndex(0x2)
                .WithTitle("Display layout")
                .WithState(0x12, States.LargeValueAndDetails)
                .WithState(0x13, States.LargeValue)
                .WithState(0x14, States.ValueAndTempAndTag)
                .WithState(0x15, States.MediaLabelAndTag)
                .WithState(0x16, States.MediaLabelAndDetails);
        }

        /// <summary>
        /// The enum has three groups: the five layouts paired above, a run of layouts under the
        /// display transmitter comment, and two orientations at the end. Of these, GetBuilder pairs
        /// only the first group.
        /// </summary>
        public enum States
        {
            [Description("Value (large) + details")]
            LargeValueAndDetails,
            [Description("Value (large)")]
            LargeValue,
            [Description("Value, temp + tag")]
            ValueAndTempAndTag,
            [Description("Media label + tag")]
            MediaLabelAndTag,
            [Description("Media label + details")]
            MediaLabelAndDetails,

            // The layouts of a display transmitter (DFON).
            [Description("Unit with description")] UnittWithDescription,
            [Description("Tag (35 characters) with description")] Tag35CharWithDescription,
            [Description("Device description with tag")] DevDescWithTag,
            [Description("Description with tag")] DescrWithTag,
            [Description("Message with tag")] MessageWithTag,
            [Description("Date with message")] DateWithMessage,
            [Description("Tag with user date")] TagWithUserDate,
            [Description("Message with description")] MessWithDescrip,
            [Description("Message with device description")] MessWithDevDesc,
            [Description("Description with date")] DescrWithDate,
            [Description("Device description with date")] DevDescWithDate,
            [Description("Device description with description")] DevDescWithDescr,
            [Description("Large value with tag")] LargeValueWithTag,
            [Description("Large value with unit")] LargeValueWithUnit,
            /// <summary>
            /// Value is the only member of its group without a Description attribute.
            /// </summary>
            Value,
            [Description("Value with tag")] ValueWithTag,
            [Description("Value with bar graph")] ValueWithBargraph,
            [Description("Value with bar graph and unit")] ValueWithBargraphAndUnit,
            [Description("Value with unit")] ValueWithUnit,

            // The display orientations of a pressure or temperature transmitter (Pxxx).
            Normal,
            /// <summary>
            /// Rotate180 and Normal close the enum, and GetBuilder gives neither of them a raw
            /// value.
            /// </summary>
            [Description("Rotated by 180°")] Rotate180
        }
    }
}
