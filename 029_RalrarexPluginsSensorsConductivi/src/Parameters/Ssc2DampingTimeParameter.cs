/*
 * Models the Ssc2 damping time as a plain long parameter: GetBuilder binds it to
 * V_Switch_Response_Delay at sub-index 12 with a title and no states, and the constructor wraps
 * the built LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class Ssc2DampingTimeParameter : LongParameterDecoratorBase, ISsc2DampingTimeParameter
{
    public Ssc2DampingTimeParameter(LongParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Ssc2DampingTimeParameter>()
            .WithVariableId("V_Switch_Response_Delay").WithSubIndex(12).WithTitle("Damping time");
    }
}
