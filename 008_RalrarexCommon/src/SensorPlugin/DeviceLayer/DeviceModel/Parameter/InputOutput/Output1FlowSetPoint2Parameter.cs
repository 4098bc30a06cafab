/*
 * Wraps a LongParameter for output 1's second flow switch point and supplies a builder that places
 * it in V_A1_SP2_Flow, in metres per second.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    /// <summary>
    /// Represents a long parameter for setting switch point 2 for the flow measurement of output 1.
    /// </summary>
    public class Output1FlowSetPoint2Parameter : LongParameterDecoratorBase, IOutput1FlowSetPoint2Parameter
    {
        public Output1FlowSetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 624 sits next to switch point 1's 625. The builder adds a unit and the title
        /// Switch point 2 but no DeviceState pairs, so the value has no named states.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Output1FlowSetPoint2Parameter>()
                                                                   .WithVariableId("V_A1_SP2_Flow")
                                                                   .WithUnit(Unit.MeterPerSecond)
                                                                   .WithSubIndex(624)
                                                                   .WithTitle("Switch point 2");
    }
}
