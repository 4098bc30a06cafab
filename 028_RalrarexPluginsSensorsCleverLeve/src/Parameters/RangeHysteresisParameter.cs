/*
 * Defines the raw range-hysteresis parameter as a long-valued decorator, with a builder that sets
 * only its title, variable id and inch-of-water unit. RangeHysteresisScaledParameter uses this
 * type as its source.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions.ParameterBuilderExtensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class RangeHysteresisParameter : LongParameterDecoratorBase, IRangeHysteresisParameter
    {
        /// <inheritdoc/>
        public RangeHysteresisParameter(LongParameter parameter) : base(parameter)
        { }

        /// <summary>
        /// Gets the parameter builder.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the scaled counterpart, this builder sets no factor, limits or number format.
            // Anything the builder does with those unset values comes from its defaults.
            return new LongParameterBuilder<RangeHysteresisParameter>()
                .WithTitle("Range hysteresis")
                .WithVariableId("Range Hysteresis")
                .WithUnit(Unit.InchOfWater);
        }
    }
}
