/*
 * Defines the blue LED period as a long parameter shown in seconds through a factor of 0.1, with
 * no minimum or maximum limit set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Led
{
    public class LedPeriodBlueParameter : LongParameterDecoratorBase
    {
        public LedPeriodBlueParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The title Period is shared with the green and red periods, so only the ID picks the
        /// channel. If the factor multiplies the raw value, a raw 25 reads as 2.5 s.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<LedPeriodBlueParameter>()
                .WithVariableId("LED Blue period")
                .WithTitle("Period")
                .WithFactor(0.1)
                .WithUnit(Unit.Second);
    }
}
