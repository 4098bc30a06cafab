/*
 * Defines the green LED period as a long parameter shown in seconds through a factor of 0.1, with
 * no limits set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Led
{
    public class LedPeriodGreenParameter : LongParameterDecoratorBase
    {
        public LedPeriodGreenParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Unlike the duty cycles, no limits are set here. If the factor multiplies the raw value,
        /// a raw 7 reads as 0.7 s.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<LedPeriodGreenParameter>()
                .WithVariableId("LED Green period")
                .WithTitle("Period")
                .WithFactor(0.1)
                .WithUnit(Unit.Second);
    }
}
