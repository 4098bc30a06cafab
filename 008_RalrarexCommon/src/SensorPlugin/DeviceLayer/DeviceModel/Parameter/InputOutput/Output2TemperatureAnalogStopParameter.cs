/*
 * Wraps a LongParameter as the temperature at which output 2's analog signal ends, which the title
 * ties to 10 V or 20 mA. The builder sets variable id V_A2_AnalogEndTemperature and sub-index 130.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2TemperatureAnalogStopParameter : LongParameterDecoratorBase, IOutput2TemperatureAnalogStopParameter
    {
        public Output2TemperatureAnalogStopParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// No unit is set, unlike the flow end parameter, which shares sub-index 130.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.LongParameterBuilder<Output2TemperatureAnalogStopParameter>()
                .WithVariableId("V_A2_AnalogEndTemperature")
                .WithSubIndex(130)
                .WithTitle("End (10 V / 20 mA)");
        }
    }
}
