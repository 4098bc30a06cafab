/*
 * Exposes the calibrated temperature as a float parameter decorator. Its static builder binds it
 * to sub-index 2 of the adjustment variable, with a factor of 0.01 and general number format. The
 * constructor only passes the FloatParameter on to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <summary>
    /// Calibrated temperature
    /// </summary>
    public class CalibratedTemperatureParameter : FloatParameterDecoratorBase, ICalibratedTemperatureParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibratedTemperatureParameter"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public CalibratedTemperatureParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets the builder.
        /// </summary>
        /// <returns>Modified builder instance.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Shares the adjustment variable with calibrated conductivity at sub-index 1; unlike
            // that entry, no unit is set here and the factor is 0.01 instead of 1000.
            return new FloatParameterBuilder<CalibratedTemperatureParameter>()
                .WithVariableId(VariableId.V_Adjustment_parameter)
                .WithSubIndex(2)
                .WithFactor(0.01)
                .WithNumberFormat(NumberFormat.General)
                .WithTitle("Calibrated temperature");
        }
    }
}
