/*
 * Defines the alarm value parameter on variable "ErrorScale". It is titled "Alarm value", shown in
 * milliamperes with a factor of 0.0035, and uses the general number format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class AlarmValueParameter : LongParameterDecoratorBase
    {
        public AlarmValueParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<AlarmValueParameter>()
                .WithVariableId("ErrorScale")
                .WithTitle("Alarm value")
                .WithUnit(Unit.Milliampere)
                .WithFactor(0.0035)
                .WithMultipleLimits(new[] { new NumericLimiter(3.5, 4), new NumericLimiter(20, 23) })
                .WithNumberFormat(NumberFormat.General);
        }
    }
}
