/*
 * Models the third medium's label as a string parameter; GetBuilder builds it from sub-index 1 of
 * V_Media_Setting_Rng3.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    [UsedImplicitly]
    public class Medium3LabelParameter : StringParameterDecoratorBase, IMedium3LabelParameter
    {
        /// <summary>
        /// Only forwards the StringParameter to the base constructor; this class adds no state of
        /// its own, so all value handling comes from the base.
        /// </summary>
        public Medium3LabelParameter(StringParameter parameter) 
            : base (parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StringParameterBuilder<Medium3LabelParameter>()
                .WithVariableId("V_Media_Setting_Rng3")
                .WithSubIndex(1)
                .WithTitle("Label");
        }
    }
}
