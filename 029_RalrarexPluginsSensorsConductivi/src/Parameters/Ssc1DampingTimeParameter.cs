/*
 * Presents sub-index 2 of the variable V_Switch_Response_Delay as a plain long value with the
 * title Damping time.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class Ssc1DampingTimeParameter : LongParameterDecoratorBase, ISsc1DampingTimeParameter
    {
        public Ssc1DampingTimeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// No WithState calls are made, so unlike the enum-backed parameters here, this one has no
        /// named states and the builder records only the location and the title.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc1DampingTimeParameter>()
            .WithVariableId("V_Switch_Response_Delay")
            .WithSubIndex(2)
            .WithTitle("Damping time");
    }
}
