/*
 * Presents sub-index 5 of the variable V_Switch_Output_Mode as an output alarm behavior setting.
 * SelModeParameter reads the same variable at sub-index 22.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class Ssc1OutputAlarmBehaviorParameter : LongParameterDecoratorBase, ISsc1OutputAlarmBehaviorParameter
    {
        public Ssc1OutputAlarmBehaviorParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The states come from the shared AddOutputAlarmBehaviorStates extension rather than a
        /// local enum, so this class does not define its own list of choices.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc1OutputAlarmBehaviorParameter>()
            .WithVariableId("V_Switch_Output_Mode")
            .WithSubIndex(5)
            .WithTitle("Output alarm behavior")
            .AddOutputAlarmBehaviorStates();
    }
}
