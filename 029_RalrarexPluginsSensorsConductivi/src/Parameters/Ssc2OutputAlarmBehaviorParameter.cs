/*
 * Models the Ssc2 output alarm behaviour as a long parameter: GetBuilder binds it to
 * V_Switch_Output_Mode at sub-index 15, and the constructor wraps the built LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class Ssc2OutputAlarmBehaviorParameter : LongParameterDecoratorBase, ISsc2OutputAlarmBehaviorParameter
{
    public Ssc2OutputAlarmBehaviorParameter(LongParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Ssc2OutputAlarmBehaviorParameter>()
            .WithVariableId("V_Switch_Output_Mode").WithSubIndex(15).WithTitle("Output alarm behavior")
            .AddOutputAlarmBehaviorStates();
    }
}
