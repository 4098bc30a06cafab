/*
 * Wraps a LongParameter for output 1's first flow switch point and supplies a builder that places
 * it in V_A1_SP1_Flow, in metres per second.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    /// <summary>
    /// Represents a long parameter for setting switch point 1 for the flow measurement of output 1.
    /// </summary>
    public class Output1FlowSetPoint1Parameter : LongParameterDecoratorBase, IOutput1FlowSetPoint1Parameter
    {
        public Output1FlowSetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 625 is one above the 624 used by switch point 2, which lives in its own
        /// variable. The builder adds a unit and title but no DeviceState pairs, so the value has
        /// no named states.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Output1FlowSetPoint1Parameter>()
                                                                   .WithVariableId("V_A1_SP1_Flow")
                                                                   .WithSubIndex(625)
                                                                   .WithUnit(Unit.MeterPerSecond)
                                                                   .WithTitle("Switch point 1");
    }
}
