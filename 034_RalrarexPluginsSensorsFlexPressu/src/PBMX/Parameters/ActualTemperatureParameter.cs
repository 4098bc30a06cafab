/*
 * Wraps the raw long cell temperature from the device. ActualTemperatureCalculatedParameter reads
 * its ScaledValue as hundredths of a degree Celsius, and TemperatureValueSignal uses the same id
 * text.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class ActualTemperatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ActualTemperatureParameter>()
                .WithVariableId("Actual cell temperature value (calculated)")
                .WithTitle("Temperature");
        }
    }
}
