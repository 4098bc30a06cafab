/*
 * Defines a long-typed device parameter that selects the mode of switch output 1. The empty
 * interface serves as its typed key, and the class wraps a LongParameter as a decorator.
 * GetBuilder places the value at a sub-index of the switch-output settings variable and binds it
 * to the nested States enum. Each enum member carries a Description attribute with a readable
 * label.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="Ssc1AlarmModeParameter"/>.
    /// </summary>
    public interface ISsc1AlarmModeParameter : ILongParameter
    {
    }

    public class Ssc1AlarmModeParameter : LongParameterDecoratorBase, ISsc1AlarmModeParameter
    {
        public Ssc1AlarmModeParameter(LongParameter parameter) : base(parameter) { }
        
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 5 of V_Switch_Output_Settings. The allowed values come from the States
            // enum passed to WithStates, not from min or max limits.
            return new LongParameterBuilder<Ssc1AlarmModeParameter>()
                .WithVariableId("V_Switch_Output_Settings")
                .WithSubIndex(5)
                .WithTitle("Switch output").WithStates<States>();
        }

        // Available states (for Enum fields)
        public enum States
        {
            /// <summary>
            /// The states are numbered 1 to 4 with no member for 0. Each Description text from
            /// System.ComponentModel gives the label for that raw value, so a raw 3 maps to
            /// Floating, shown as "Output floating (high impedance)".
            /// </summary>
            [Description("Output high")]
            High = 1,

            [Description("Output low")]
            Low = 2,

            [Description("Output floating (high impedance)")]
            Floating = 3,

            [Description("Output frozen")]
            Frozen = 4
        }
    }
}
