/*
 * Wraps a LongParameter as the flow value at which output 2's analog signal starts, which the
 * title ties to 0 V or 4 mA. The builder sets variable id V_A2_AnalogStartFlow, unit metres per
 * second and sub-index 129.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2FlowAnalogStartParameter : LongParameterDecoratorBase, IOutput2FlowAnalogStartParameter
    {
        public Output2FlowAnalogStartParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 129 is shared with the temperature start parameter, which differs only by its
        /// variable id and by having no unit.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.LongParameterBuilder<Output2FlowAnalogStartParameter>()
                .WithVariableId("V_A2_AnalogStartFlow")
                .WithUnit(Unit.MeterPerSecond)
                .WithSubIndex(129)
                .WithTitle("Start (0 V / 4 mA)");
        }
    }
}
