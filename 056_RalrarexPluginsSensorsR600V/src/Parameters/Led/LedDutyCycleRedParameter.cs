/*
 * Defines the red LED duty cycle as a long parameter that is limited to whole percentages from 0
 * to 100.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Led
{
    public class LedDutyCycleRedParameter : LongParameterDecoratorBase
    {
        public LedDutyCycleRedParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The limits are given max first and min second. Any value from 0 through 100 falls inside
        /// them, and the unit is percent.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<LedDutyCycleRedParameter>()
                .WithVariableId("LED Red duty cycle")
                .WithTitle("Duty cycle")
                .WithMaxLimit(100)
                .WithMinLimit(0)
                .WithUnit(Unit.Percentage);
    }
}
