/*
 * Wraps a LongParameter as the temperature at which output 2's analog signal starts, which the
 * title ties to 0 V or 4 mA. The builder sets variable id V_A2_AnalogStartTemperature and
 * sub-index 129.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2TemperatureAnalogStartParameter : LongParameterDecoratorBase, IOutput2TemperatureAnalogStartParameter
    {
        public Output2TemperatureAnalogStartParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// No unit is set, unlike the flow start parameter, which shares sub-index 129.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.LongParameterBuilder<Output2TemperatureAnalogStartParameter>()
                .WithVariableId("V_A2_AnalogStartTemperature")
                .WithSubIndex(129)
                .WithTitle("Start (0 V / 4 mA)");
        }
    }
}
