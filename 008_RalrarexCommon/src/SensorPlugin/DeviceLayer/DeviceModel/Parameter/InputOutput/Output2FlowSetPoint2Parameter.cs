/*
 * Wraps a LongParameter as the second flow switch point of output 2, with no members beyond the
 * base decorator. Its builder supplies variable id V_A2_SP2_Flow, unit metres per second,
 * sub-index 624 and the title "Switch point 2".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Flow
{
    public class Output2FlowSetPoint2Parameter : LongParameterDecoratorBase, IOutput2FlowSetPoint2Parameter
    {
        public Output2FlowSetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 624 matches output 1's temperature switch point 2 and sits one below switch
        /// point 1's 625.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Output2FlowSetPoint2Parameter>()
                .WithVariableId("V_A2_SP2_Flow")
                .WithUnit(Unit.MeterPerSecond)
                .WithSubIndex(624)
                .WithTitle("Switch point 2");
        }
    }
}
