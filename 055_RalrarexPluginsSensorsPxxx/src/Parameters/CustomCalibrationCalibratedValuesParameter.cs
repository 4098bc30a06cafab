/*
 * Wraps a float device parameter in a typed decorator and supplies the builder that registers it
 * under its variable id at sub-index 1, titled "Offset" and shown with three decimals. Callers get
 * the builder from the static GetBuilder and reach the wrapped value through the
 * ICustomCalibrationCalibratedValuesParameter interface.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="CustomCalibrationCalibratedValuesParameter"/>.
    /// </summary>
    public interface ICustomCalibrationCalibratedValuesParameter : IFloatParameter
    {
    }

    public class CustomCalibrationCalibratedValuesParameter : FloatParameterDecoratorBase, ICustomCalibrationCalibratedValuesParameter
    {
        /// <summary>
        /// Takes the concrete FloatParameter rather than an interface, so only that type can be
        /// wrapped; the class adds no members, so all value handling comes from the decorator base.
        /// </summary>
        public CustomCalibrationCalibratedValuesParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<CustomCalibrationCalibratedValuesParameter>()
                .WithVariableId("V_PV1_Custom_Calibration_Calibrated_Values")
                .WithSubIndex(1)
                .WithTitle("Offset")
                .WithNumberFormat(NumberFormat.ThreeDecimal)
                ;
        }
    }
}
