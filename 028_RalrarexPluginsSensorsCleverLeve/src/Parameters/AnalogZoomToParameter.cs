/*
 * Wraps a long device parameter that holds the analog output "zoom to" percentage, and marks it as
 * a zoom parameter through IZoomParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class AnalogZoomToParameter : LongParameterDecoratorBase, IZoomParameter
    {
        public AnalogZoomToParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder binds to sub-index 5 of "V_Analog_Output", next to sub-index 3 used by
        /// AnalogZoomFromParameter, applies a 0.1 factor and uses percent as the unit.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<AnalogZoomToParameter>()
                .WithVariableId("V_Analog_Output")
                .WithSubIndex(5)
                .WithTitle("Zoom to")
                .WithUnit(Unit.Percentage)
                .WithFactor(0.1);
    }
}
