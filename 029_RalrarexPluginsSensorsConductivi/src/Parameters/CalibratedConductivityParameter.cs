/*
 * Exposes the calibrated conductivity as a float parameter decorator. Its static builder binds it
 * to sub-index 1 of the adjustment variable, shown in microsiemens per centimetre with a factor of
 * 1000 and general number format. The constructor only passes the FloatParameter on to the
 * decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <summary>
    /// Calibrated conductivity
    /// </summary>
    public class CalibratedConductivityParameter : FloatParameterDecoratorBase, ICalibratedConductivityParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibratedConductivityParameter"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public CalibratedConductivityParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets the builder.
        /// </summary>
        /// <returns>Modified builder instance.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 2 of the same adjustment variable holds the calibrated temperature, so the
            // sub-index alone separates the two values; the factor of 1000 is set here together
            // with the microsiemens unit.
            return new FloatParameterBuilder<CalibratedConductivityParameter>()
                .WithVariableId(VariableId.V_Adjustment_parameter)
                .WithSubIndex(1)
                .WithUnit(Unit.MicroSiemensPerCentimeter)
                .WithFactor(1000)
                .WithNumberFormat(NumberFormat.General)
                .WithTitle("Calibrated conductivity");
        }
    }
}
