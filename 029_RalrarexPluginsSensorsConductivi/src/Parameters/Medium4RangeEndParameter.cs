/*
 * Wraps a device float parameter behind its own interface, with a static builder that names the
 * device variable entry and title it is built from.
 */
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    public class Medium4RangeEndParameter : FloatParameterDecoratorBase, IMedium4RangeEndParameter
    {
        public Medium4RangeEndParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 3 follows the label at 1 and the range start at 2 within
            // V_Media_Setting_Rng4, and reusing either of those would bind two parameters to one
            // entry.
            return new FloatParameterBuilder<Medium4RangeEndParameter>()
                .WithVariableId("V_Media_Setting_Rng4")
                .WithSubIndex(3)
                .WithTitle("Range end");
        }
    }
}
