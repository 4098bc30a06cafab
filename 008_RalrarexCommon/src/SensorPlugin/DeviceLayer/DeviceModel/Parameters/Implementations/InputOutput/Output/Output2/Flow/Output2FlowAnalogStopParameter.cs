/*
 * Describes output 2's analog end point as a flow in metres per second, labelled for the 10 V / 20
 * mA end of the range. It pairs with the start parameter and is built the same way.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Flow
{
    public class Output2FlowAnalogStopParameter : LongParameterDecoratorBase, IOutput2FlowAnalogStopParameter
    {
        /// <summary>
        /// Adds no fields, so all value handling stays with the wrapped long parameter through the
        /// base class.
        /// </summary>
        public Output2FlowAnalogStopParameter(LongParameter parameter)
            : base(parameter) { }

        /// <summary>
        /// Binds to device variable V_A2_AnalogEndFlow, which uses "End" even though the class says
        /// "Stop".
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Output2FlowAnalogStopParameter>()
                 .WithVariableId("V_A2_AnalogEndFlow")
                 .WithUnit(Unit.MeterPerSecond)
                 .WithTitle("End (10 V / 20 mA)");
        }
    }
}
