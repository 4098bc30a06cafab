/*
 * Describes the display backlight colour as a state parameter. GetBuilder states where the value
 * lives on the device (variable V_Display_Optical_Settings, sub-index 1) and which raw values pair
 * with which States member. The constructor hands the wrapped StateParameter to the decorator
 * base.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class BacklightColorParameter : StateParameterDecoratorBase, IBacklightColorParameter
    {
        public BacklightColorParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each WithState call ties one raw value to one member directly, so a raw value does
            // not depend on the member's position in the enum. For example, raw 224 pairs with
            // Red, the third member.
            return new StateParameterBuilder<BacklightColorParameter>()
                .WithVariableId("V_Display_Optical_Settings")
                .WithSubIndex(0x1)
                .WithTitle("Backlight color")
                .WithState(0, States.None)
                .WithState(28, States.Green)
                .WithState(224, States.Red)
                .WithState(255, States.White);
        }

        /// <summary>
        /// Only the first four members are paired with raw values by GetBuilder; Activity,
        /// Allpurpose and Plant get none here.
        /// </summary>
        public enum States
        {
            None,
            Green,
            Red,
            White,

            // The colour schemes of a display transmitter (DFON).
            Activity,
            [Description("All purpose")] Allpurpose,
            Plant
        }
    }
}
