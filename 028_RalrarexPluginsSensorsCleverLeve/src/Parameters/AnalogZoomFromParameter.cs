/*
 * Wraps a long device parameter that holds the analog output "zoom from" percentage, and marks it
 * as a zoom parameter through IZoomParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class AnalogZoomFromParameter : LongParameterDecoratorBase, IZoomParameter
    {
        public AnalogZoomFromParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder binds to sub-index 3 of the variable "V_Analog_Output", applies a 0.1 factor
        /// and shows the value in percent. AnalogZoomToParameter uses the same variable at
        /// sub-index 5.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<AnalogZoomFromParameter>()
                .WithVariableId("V_Analog_Output")
                .WithSubIndex(3)
                .WithTitle("Zoom from")
                .WithUnit(Unit.Percentage)
                .WithFactor(0.1);
    }
}
