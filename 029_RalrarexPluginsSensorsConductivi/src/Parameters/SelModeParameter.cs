/*
 * Presents sub-index 22 of the variable V_Switch_Output_Mode as a choice between two states.
 * GetBuilder supplies its location, title and state mapping, and the decorator base wraps the
 * built parameter.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class SelModeParameter : LongParameterDecoratorBase, ISelModeParameter
    {
        public SelModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Ssc1OutputAlarmBehaviorParameter reads the same variable at sub-index 5, so the two
        /// values stay apart only by sub-index. Raw 0 maps to Range and raw 1 to OutChannel.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<SelModeParameter>()
            .WithVariableId("V_Switch_Output_Mode")
            .WithSubIndex(22)
            .WithTitle("Select SEL-Mode")
            .WithState(0, States.Range)
            .WithState(1, States.OutChannel);


        public enum States
        {
            [Description("Range select")] Range,
            [Description("Iout source select")] OutChannel
        }
    }
}
