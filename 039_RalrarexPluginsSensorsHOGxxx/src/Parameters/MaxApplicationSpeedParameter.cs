using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Unit = Ralrarex.Common.Utils.Unit;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    /// <summary>
    ///     A specific max application speed parameter for HOG devices that extends the capabilities of the base float parameter.
    /// </summary>
    public class MaxApplicationSpeedParameter : FloatParameterDecoratorBase, IMaxApplicationSpeedParameter
    {
        /// <inheritdoc cref="MaxApplicationSpeedParameter" />
        public MaxApplicationSpeedParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        ///     Gets a builder to create new <see cref="MaxApplicationSpeedParameter"/> instances.
        /// </summary>
        /// <returns>
        ///     A builder to create new <see cref="MaxApplicationSpeedParameter"/> instances.
        /// </returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // This is a float parameter shown as "Max shaft speed" in rotations per minute. No
            // number format is set, unlike the temperature parameter, so display uses the
            // builder's default formatting.
            return new FloatParameterBuilder<MaxApplicationSpeedParameter>().WithVariableId("SDL_DID_MAX_APPLICATION_SPEED").WithTitle("Max shaft speed").WithUnit(Unit.RoundsPerMin);
        }
    }
}
