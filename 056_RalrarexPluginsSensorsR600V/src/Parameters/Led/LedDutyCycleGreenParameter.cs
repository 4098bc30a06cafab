/*
 * Defines the green LED duty cycle as a long parameter that is limited to whole percentages from 0
 * to 100.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Led
{
    public class LedDutyCycleGreenParameter : LongParameterDecoratorBase
    {
        public LedDutyCycleGreenParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The green and blue builders differ only in the variable ID string, so a wrong ID would
        /// silently bind the wrong colour channel.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<LedDutyCycleGreenParameter>()
                .WithVariableId("LED Green duty cycle")
                .WithTitle("Duty cycle")
                .WithMaxLimit(100)
                .WithMinLimit(0)
                .WithUnit(Unit.Percentage);
    }
}
