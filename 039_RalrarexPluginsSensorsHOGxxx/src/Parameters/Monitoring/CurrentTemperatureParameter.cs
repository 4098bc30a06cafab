/*
 * Describes a floating-point device reading for current temperature. The class wraps a
 * FloatParameter through its decorator base, and the static GetBuilder returns a builder preset
 * with the device variable id, a title, a three-decimal display format and the Celsius unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring
{
    public class CurrentTemperatureParameter : FloatParameterDecoratorBase, ICurrentTemperatureParameter
    {
        public CurrentTemperatureParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The type argument ties the builder to this class, and the chained With calls gather
            // every setting into one expression, returned as the general builder interface.
            return new FloatParameterBuilder<CurrentTemperatureParameter>()
                .WithVariableId("SDL_DID_CURRENT_TEMP")
                .WithTitle("Current. temperature")
                .WithNumberFormat(NumberFormat.ThreeDecimal)
                .WithUnit(Unit.Celsius);
        }
    }
}
