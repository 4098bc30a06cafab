/*
 * Exposes the display orientation as a two-state parameter on the format settings variable. The
 * constructor wraps the built StateParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayOrientationParameter : StateParameterDecoratorBase, IDisplayOrientationParameter
    {
        /// <summary>
        /// Raw device values are 0 for Normal and 1 for Flipped. The builder casts each member to
        /// long to pair the value with its state.
        /// </summary>
        public enum States
        {
            Normal = 0,
            Flipped = 1
        }
        
        public DisplayOrientationParameter(StateParameter parameter) : base(parameter)
        { }
        
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 1 of V_Display_Format_Settings, which also holds the max decimals setting
            // at sub-index 3.
            return new StateParameterBuilder<DisplayOrientationParameter>()
                .WithVariableId("V_Display_Format_Settings")
                .WithSubIndex(1)
                .WithTitle("Display orientation")
                .WithState((long) States.Normal, States.Normal)
                .WithState((long) States.Flipped, States.Flipped);
        }
    }
}
