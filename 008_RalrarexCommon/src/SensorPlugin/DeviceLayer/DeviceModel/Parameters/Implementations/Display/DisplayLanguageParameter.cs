/*
 * Describes the display menu language as a state parameter on V_Display_Menu_Settings, sub-index
 * 1. The display layout uses sub-index 2 of that same variable. The constructor only forwards the
 * wrapped StateParameter to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayLanguageParameter : StateParameterDecoratorBase, IDisplayLanguageParameter
    {
        public DisplayLanguageParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Only Custom, Deutsch, English and Francais receive raw values here. AmericanEnglish,
            // German, MetricSystem and French are declared but have no pairing in this builder.
            return new StateParameterBuilder<DisplayLanguageParameter>()
                .WithVariableId("V_Display_Menu_Settings")
                .WithSubIndex(0x1)
                .WithTitle("Display layout")
                .WithState(25697, States.Custom)
                .WithState(25701, States.Deutsch)
                .WithState(25966, States.English)
                .WithState(26226, States.Francais);
        }

        public enum States
        {
            Custom,
            Deutsch,
            English,
            /// <summary>
            /// The Description carries the accented spelling, because an enum identifier can only
            /// hold the plain form.
            /// </summary>
            [Description("Français")]
            Francais,

            // The languages of a display transmitter (DFON).
            [Description("English (US)")] AmericanEnglish,
            German,
            [Description("Metric system")] MetricSystem,
            French
        }
    }
}
