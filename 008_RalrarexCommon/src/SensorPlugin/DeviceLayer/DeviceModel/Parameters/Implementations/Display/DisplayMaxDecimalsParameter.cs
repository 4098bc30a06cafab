/*
 * Exposes the display's maximum number of decimals as a state parameter on the format settings
 * variable. The nested States enum gives each choice both its raw device value and its state
 * identity. The Description attributes from System.ComponentModel give the first four values a
 * text label.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayMaxDecimalsParameter : StateParameterDecoratorBase, IDisplayMaxDecimalsParameter
    {
        /// <summary>
        /// Each member's number is the raw long sent to the device, because the builder casts the
        /// member to long to form the state's value.
        /// </summary>
        public enum States
        {
            [Description("0")]
            Zero = 0,
            [Description("1")]
            One = 1,
            [Description("2")]
            Two = 2,
            [Description("3")]
            Three = 3,
            Floating = 4
        }
        
        public DisplayMaxDecimalsParameter(StateParameter parameter) : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Registers four states, 0 to 3, so a device value of 2 maps to States.Two. Display
            // orientation uses sub-index 1 of the same format settings variable.
            return new StateParameterBuilder<DisplayMaxDecimalsParameter>()
                .WithVariableId("V_Display_Format_Settings")
                .WithSubIndex(3)
                .WithTitle("Max number of decimals")
                .WithState((long) States.Zero, States.Zero)
                .WithState((long) States.One, States.One)
                .WithState((long) States.Two, States.Two)
                .WithState((long) States.Three, States.Three);
        }
    }
}
