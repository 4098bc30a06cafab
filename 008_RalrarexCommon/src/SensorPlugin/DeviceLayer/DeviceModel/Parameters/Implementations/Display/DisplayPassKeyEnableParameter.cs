/*
 * Exposes the display passkey on/off switch. Unlike the state-based display settings, it is built
 * on a long parameter. GetBuilder still registers the two States values on the long builder, so
 * the raw number is paired with a named state.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display
{
    public class DisplayPassKeyEnableParameter : LongParameterDecoratorBase, IDisplayPassKeyEnableParameter
    {
        /// <summary>
        /// 0 disables and 1 enables. The trailing comma after Enable is allowed in C# and adds no
        /// member.
        /// </summary>
        public enum States
        {
            Disable = 0,
            Enable = 1,
        }
        
        public DisplayPassKeyEnableParameter(LongParameter parameter) : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 1 of V_Display_Access_Control, and the passkey itself is sub-index 2 of
            // the same variable.
            return new LongParameterBuilder<DisplayPassKeyEnableParameter>()
                .WithVariableId("V_Display_Access_Control")
                .WithSubIndex(1)
                .WithTitle("Passkey enable")
                .WithState((long) States.Disable, States.Disable)
                .WithState((long) States.Enable, States.Enable);
        }
    }
}
