/*
 * Declares a float temperature parameter that also exposes device states. Its builder locates it
 * at sub-index 2 of V_TemperatureSettings under the title Temperature.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IEnvironmentalTemperatureParameter : IFloatParameter, IHaveDeviceStates
    {
    }

    public class EnvironmentalTemperatureParameter : FloatParameterDecoratorBase, IEnvironmentalTemperatureParameter
    {
        public EnvironmentalTemperatureParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Only the id, sub-index and title are set here. No unit, number format or update
            // interval is given, so whatever FloatParameterBuilder uses when these are unset
            // applies.
            var builder = new FloatParameterBuilder<EnvironmentalTemperatureParameter>
            {
                Id = "V_TemperatureSettings",
                SubIndex = 2,
                Title = "Temperature"
            };
            return builder;
        }
    }
}
