/*
 * Wraps a device float parameter behind its own interface, and supplies a static builder that
 * binds it to a device variable entry and gives it a display title.
 */
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    public class Medium3RangeStartParameter : FloatParameterDecoratorBase, IMedium3RangeStartParameter
    {
        public Medium3RangeStartParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 2 under V_Media_Setting_Rng3 is the same position that the medium 4 range
            // start takes under its own variable.
            return new FloatParameterBuilder<Medium3RangeStartParameter>()
                .WithVariableId("V_Media_Setting_Rng3")
                .WithSubIndex(2)
                .WithTitle("Range start");
        }
    }
}
