/*
 * Wraps the warning-indication setting as a two-state long parameter, enabled or disabled, exposed
 * through the IDisplayLimitFactorDescriptorParameter interface. GetBuilder binds it to its
 * variable id at sub-index 1 with the title "Warnings Enable" and the States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="DisplayWarningIndicationParameter"/>.
    /// </summary>
    public interface IDisplayLimitFactorDescriptorParameter : ILongParameter
    {
    }

    public class DisplayWarningIndicationParameter : LongParameterDecoratorBase, IDisplayLimitFactorDescriptorParameter
    {
        /// <summary>
        /// Unlike the other state enums in these files, these members carry no Description
        /// attribute; 0 stands for disabled and 1 for enabled.
        /// </summary>
        public enum States
        {
            Disabled = 0,
            Enabled = 1,
        }

        /// <summary>
        /// Requires the concrete LongParameter, where most of the other long parameters in these
        /// files accept ILongParameter.
        /// </summary>
        public DisplayWarningIndicationParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<DisplayWarningIndicationParameter>()
                .WithVariableId("V_Display_Warning_Indication")
                .WithSubIndex(1)
                .WithTitle("Warnings Enable")
                .WithStates<States>()
                ;
        }
    }
}
