/*
 * Models the first medium's label as a string parameter: the class wraps a StringParameter it is
 * given, and static GetBuilder supplies the builder that addresses sub-index 1 of
 * V_Media_Setting_Rng1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    [UsedImplicitly]
    public class Medium1LabelParameter : StringParameterDecoratorBase,
        IMedium1LabelParameter
    {
        public Medium1LabelParameter(StringParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Label, range start and range end share this variable id and differ only by
            // sub-index: 1, 2 and 3.
            return new StringParameterBuilder<Medium1LabelParameter>()
                .WithVariableId("V_Media_Setting_Rng1")
                .WithSubIndex(1)
                .WithTitle("Label");
        }
    }
}
