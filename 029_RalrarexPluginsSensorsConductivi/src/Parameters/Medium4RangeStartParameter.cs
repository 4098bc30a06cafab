/*
 * Wraps a device float parameter behind its own interface, with a static builder that names the
 * device variable entry and title it is built from.
 */
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    public class Medium4RangeStartParameter : FloatParameterDecoratorBase, IMedium4RangeStartParameter
    {
        public Medium4RangeStartParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Shares V_Media_Setting_Rng4 with the label at subindex 1 and the range end at
            // subindex 3. The configured builder is returned rather than built here, so the
            // parameter is created wherever the builder is used.
            return new FloatParameterBuilder<Medium4RangeStartParameter>()
                .WithVariableId("V_Media_Setting_Rng4")
                .WithSubIndex(2)
                .WithTitle("Range start");
        }
    }
}
