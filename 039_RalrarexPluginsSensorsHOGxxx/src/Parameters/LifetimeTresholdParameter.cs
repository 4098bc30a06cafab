using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Unit = Ralrarex.Common.Utils.Unit;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    /// <summary>
    ///     A specific lifetime threshold parameter for HOG devices that extends the capabilities of the base long parameter.
    /// </summary>
    public class LifetimeTresholdParameter : LongParameterDecoratorBase, ILifetimeThresholdParameter
    {
        /// <inheritdoc cref="LifetimeTresholdParameter" />
        public LifetimeTresholdParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        ///     Gets a builder to create new <see cref="LifetimeTresholdParameter"/> instances.
        /// </summary>
        /// <returns>
        ///     A builder to create new <see cref="LifetimeTresholdParameter"/> instances.
        /// </returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // This parameter is registered under the events lifetime variable id, with the unit
            // set to years. The builder type argument must match this class, so that built
            // instances are of this type.
            return new LongParameterBuilder<LifetimeTresholdParameter>().WithVariableId("SDL_DID_EVENTS_LIFETIME").WithTitle("Lifetime").WithUnit(Unit.Year);
        }
    }
}
