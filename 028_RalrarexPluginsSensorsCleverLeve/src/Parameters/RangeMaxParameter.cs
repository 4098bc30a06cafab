/*
 * Defines the raw range-maximum parameter as a long-valued decorator, with a builder setting
 * variable id, title and inch-of-water unit. RangeMaxScaledParameter uses it both as its dependent
 * value and as the upper bound.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions.ParameterBuilderExtensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class RangeMaxParameter : LongParameterDecoratorBase, IRangeMaxParameter
    {
        /// <inheritdoc/>
        public RangeMaxParameter(LongParameter parameter) : base(parameter)
        { }

        /// <summary>
        /// Gets the parameter builder.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the scaled form, this builder sets no factor, limits or number format.
            return new LongParameterBuilder<RangeMaxParameter>()
                .WithVariableId("Range max.")
                .WithTitle("Range max.")
                .WithUnit(Unit.InchOfWater);
        }
    }
}
