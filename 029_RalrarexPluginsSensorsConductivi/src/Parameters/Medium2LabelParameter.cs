/*
 * Models the second medium's label as a string parameter; the constructor hands the
 * StringParameter to the base class, and GetBuilder configures where the value lives.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    [UsedImplicitly]
    public class Medium2LabelParameter : StringParameterDecoratorBase,
        IMedium2LabelParameter
    {
        public Medium2LabelParameter(StringParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The builder is typed by this class and reads sub-index 1 of V_Media_Setting_Rng2,
            // the slot that the start and end parameters at 2 and 3 leave free.
            return new StringParameterBuilder<Medium2LabelParameter>()
                .WithVariableId("V_Media_Setting_Rng2")
                .WithSubIndex(1)
                .WithTitle("Label");
        }
    }
}
