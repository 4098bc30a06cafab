/*
 * Describes the display backlight intensity as a state parameter. It sits on the same variable as
 * the backlight colour but at sub-index 2, so the two settings occupy separate entries of
 * V_Display_Optical_Settings. The constructor only passes the wrapped StateParameter to the
 * decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class BacklightIntensityParameter : StateParameterDecoratorBase, IBacklightIntensityParameter
    {
        public BacklightIntensityParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each raw value equals the percentage in its member's Description. For example, raw
            // 40 pairs with Fourty, whose text is "40 %". A raw value between the listed steps,
            // such as 50, has no state in this list.
            return new StateParameterBuilder<BacklightIntensityParameter>()
                .WithVariableId("V_Display_Optical_Settings")
                .WithSubIndex(0x2)
                .WithTitle("Backlight intensity")
                .WithState(10, States.Ten)
                .WithState(20, States.Twenty)
                .WithState(40, States.Fourty)
                .WithState(60, States.Sixty)
                .WithState(80, States.Eighty)
                .WithState(100, States.Hundred);
        }
        /// <summary>
        /// Value is the only member without a Description, and GetBuilder pairs no raw value with
        /// it.
        /// </summary>
        public enum States
        {
            [Description("10 %")]
            Ten,
            [Description("20 %")]
            Twenty,
            [Description("40 %")]
            Fourty,
            [Description("60 %")]
            Sixty,
            [Description("80 %")]
            Eighty,
            [Description("100 %")]
            Hundred,

            // A display transmitter (DFON) gives one intensity value.
            Value
        }
    }
}
