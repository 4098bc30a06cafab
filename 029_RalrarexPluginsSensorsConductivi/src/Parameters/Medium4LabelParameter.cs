/*
 * Wraps a device string parameter behind its own interface, and supplies a static builder that
 * names the device variable entry and title it is built from.
 */
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    public class Medium4LabelParameter : StringParameterDecoratorBase, IMedium4LabelParameter
    {
        public Medium4LabelParameter(StringParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 1 of V_Media_Setting_Rng4 holds this label, while subindexes 2 and 3 of the
            // same variable are taken by the float range start and range end parameters.
            return new StringParameterBuilder<Medium4LabelParameter>()
                .WithVariableId("V_Media_Setting_Rng4")
                .WithSubIndex(1)
                .WithTitle("Label");
        }
    }
}
