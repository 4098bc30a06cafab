/*
 * Defines the PWM period-time device parameter as a decorator over a long parameter. The static
 * builder sets its title, variable id, a 0.1 factor, seconds as the unit, limits and three-decimal
 * display. The decorator class is the type argument of the builder, so the builder produces this
 * type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions.ParameterBuilderExtensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class PwmTimePeriodParameter : LongParameterDecoratorBase, IPwmTimePeriodParameter
    {
        /// <inheritdoc/>
        public PwmTimePeriodParameter(LongParameter parameter) : base(parameter)
        { }

        /// <summary>
        /// Gets the parameter builder.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The factor, limits and number format all go on one fluent chain. The minimum is
            // passed as a float literal (0.2) and the maximum as an integer (60), next to
            // Unit.Second.
            return new LongParameterBuilder<PwmTimePeriodParameter>()
                .WithTitle("Period time")
                .WithVariableId("Period Time")
                .WithFactor(0.1)
                .WithUnit(Unit.Second)
                .WithMinLimit(0.2f)
                .WithMaxLimit(60)
                .WithNumberFormat(NumberFormat.ThreeDecimal);
        }
    }
}
