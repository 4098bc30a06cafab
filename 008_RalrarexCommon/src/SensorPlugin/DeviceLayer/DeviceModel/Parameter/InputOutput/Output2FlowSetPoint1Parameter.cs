/*
 * Wraps a LongParameter as the first flow switch point of output 2 and adds no behaviour beyond
 * the base decorator. Its builder supplies variable id V_A2_SP1_Flow, sub-index 625, unit metres
 * per second and the title "Switch point 1".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Flow
{
    public class Output2FlowSetPoint1Parameter : LongParameterDecoratorBase, IOutput2FlowSetPoint1Parameter
    {
        public Output2FlowSetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 625 is the same one that output 1's temperature switch point 1 uses. The
        /// variable id and the unit are what set this parameter apart.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Output2FlowSetPoint1Parameter>()
                .WithVariableId("V_A2_SP1_Flow")
                .WithSubIndex(625)
                .WithUnit(Unit.MeterPerSecond)
                .WithTitle("Switch point 1");
        }
    }
}
