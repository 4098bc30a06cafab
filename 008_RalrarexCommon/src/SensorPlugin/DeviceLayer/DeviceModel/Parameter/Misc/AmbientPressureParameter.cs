/*
 * Exposes ambient pressure as a float device parameter read from V_AmbientPressure at sub-index 1.
 * GetBuilder sets up the builder, and the constructor wraps the built float parameter in the
 * decorator base behind the pressure interface.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class AmbientPressureParameter :
        FloatParameterDecoratorBase,
        IAmbientPressureParameter
    {
        public AmbientPressureParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Values are in pascals and refresh every 2000 ms. No NumberFormat is set here, so
            // display precision is whatever the builder has when it is left unset.
            var builder = new FloatParameterBuilder<AmbientPressureParameter>
            {
                Id = "V_AmbientPressure",
                Title = "Ambient pressure",
                SubIndex = 1,
                UpdateIntervalMs = 2000,
                Unit = Unit.Pascal,
                    
            };
            return builder;
        }
    }
}
