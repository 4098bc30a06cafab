/*
 * Describes output 2's analog start point as a flow in metres per second, labelled for the 0 V / 4
 * mA end of the range. It wraps a long parameter through a decorator base and has a static builder
 * factory.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Flow
{
    public class Output2FlowAnalogStartParameter : LongParameterDecoratorBase, IOutput2FlowAnalogStartParameter
    {
        /// <summary>
        /// Adds no fields of its own, so the base class handles everything about the wrapped long
        /// parameter.
        /// </summary>
        public Output2FlowAnalogStartParameter(LongParameter parameter)
            : base(parameter) { }

        /// <summary>
        /// Returns a builder typed to this class and bound to device variable V_A2_AnalogStartFlow.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Output2FlowAnalogStartParameter>()
                .WithVariableId("V_A2_AnalogStartFlow")
                .WithUnit(Unit.MeterPerSecond)
                .WithTitle("Start (0 V / 4 mA)");
        }
    }
}
