/*
 * Wraps a LongParameter as the second temperature switch point of output 1, with no members beyond
 * the base decorator. Its builder supplies variable id V_A1_SP2_Temperature, sub-index 624 and the
 * title "Switch point 2".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output1TemperatureSetPoint2Parameter : LongParameterDecoratorBase, IOutput1TemperatureSetPoint2Parameter
    {
        public Output1TemperatureSetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 624 is one below the 625 used by switch point 1.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.LongParameterBuilder<Output1TemperatureSetPoint2Parameter>()
                .WithVariableId("V_A1_SP2_Temperature")
                .WithSubIndex(624)
                .WithTitle("Switch point 2");
        }
    }
}
