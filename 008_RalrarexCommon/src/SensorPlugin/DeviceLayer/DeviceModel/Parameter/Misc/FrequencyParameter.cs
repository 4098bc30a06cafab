/*
 * Declares a float frequency parameter in hertz. It is taken from sub-index 3 of
 * V_MeasurementValues and refreshed every 1000 ms.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public interface IFrequencyParameter : IFloatParameter
    {
    }

    public class FrequencyParameter : FloatParameterDecoratorBase, IFrequencyParameter
    {
        public FrequencyParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The With* calls come from the Builders.Extensions namespace imported above. The
            // result of the final call in the chain is what GetBuilder returns as
            // IDeviceParameterBuilder.
            return new FloatParameterBuilder<FrequencyParameter>()
                .WithVariableId("V_MeasurementValues")
                .WithSubIndex(3)
                .WithTitle("Frequency")
                .WithUnit(Unit.Hertz)
                .WithUpdateIntervalMs(1000);
        }
    }
}
