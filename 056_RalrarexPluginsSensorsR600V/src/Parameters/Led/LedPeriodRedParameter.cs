/*
 * Defines the red LED period as a long parameter shown in seconds through a factor of 0.1, with no
 * limits set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Led
{
    public class LedPeriodRedParameter : LongParameterDecoratorBase
    {
        public LedPeriodRedParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// This matches the blue and green period builders except for the variable ID. With a
        /// multiplying factor, a raw 10 would read as 1.0 s.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<LedPeriodRedParameter>()
                .WithVariableId("LED Red period")
                .WithTitle("Period")
                .WithFactor(0.1)
                .WithUnit(Unit.Second);
    }
}
