/*
 * Wraps a LongParameter as the flow value at which output 2's analog signal ends, which the title
 * ties to 10 V or 20 mA. The builder sets variable id V_A2_AnalogEndFlow, unit metres per second
 * and sub-index 130.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2FlowAnalogStopParameter : LongParameterDecoratorBase, IOutput2FlowAnalogStopParameter
    {
        public Output2FlowAnalogStopParameter(LongParameter parameter) : base(parameter)
        {

        }
        
        /// <summary>
        /// Sub-index 130 is shared with the temperature end parameter, which has a different
        /// variable id and no unit.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.LongParameterBuilder<Output2FlowAnalogStopParameter>()
                .WithVariableId("V_A2_AnalogEndFlow")
                .WithUnit(Unit.MeterPerSecond)
                .WithSubIndex(130)
                .WithTitle("End (10 V / 20 mA)");
        }
    }
}
