/*
 * Shows the nominal zero pressure point as a read-only float in the selected pressure unit and
 * exponent. Its value comes from the raw NominalLowPressureParameter through
 * PbmxPressureParameterUtils.CalculateUnitValue. NominalLowPressureAdjustableCalculatedParameter
 * reads its ScaledValue as the lower bound of the adjustable low pressure.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    /// <summary>
    /// Calculated view of NominalLowPressureParameter, with no write-back hook.
    /// </summary>
    public class NominalLowPressureCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        /// <summary>
        /// Unlike the adjustable variant, no WriteScaledValueAction is set, so edits are not
        /// converted back into the raw value here.
        /// </summary>
        public NominalLowPressureCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = CalcScaledValueFunc;
            parameter.CalcLimiterFunc = CalcLimiterFunc;
            parameter.CalcUnitFunc = CalcUnitFunc;
            parameter.CalcNumberFormatFunc = CalcNumberFormatFunc;
        }

        private NumberFormat CalcNumberFormatFunc(ICollection<IDeviceParameter> arg)
        {
            return NumberFormat.Scientific;
        }

        /// <summary>
        /// Follows the pressure unit parameter, the same one used by CalcScaledValueFunc, so the
        /// value and its unit stay consistent.
        /// </summary>
        private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
        {
            var sourcePressureUnit = GetSourceParameter<PressureUnitParameter>();
            return sourcePressureUnit.Unit;
        }

        /// <summary>
        /// The full double range is used, so this view never restricts its value.
        /// </summary>
        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            return new NumericLimiter(double.MinValue, double.MaxValue);
        }

        /// <summary>
        /// Converts the raw nominal zero point using the current unit and exponent, so the result
        /// changes whenever either of them changes.
        /// </summary>
        private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var sourceParam = GetSourceParameter<NominalLowPressureParameter>();
            var sourcePressureUnit = GetSourceParameter<PressureUnitParameter>();
            var sourcePressureExponent = GetSourceParameter<PressureExponentParameter>();
            return PbmxPressureParameterUtils.CalculateUnitValue(sourceParam, sourcePressureUnit, sourcePressureExponent);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<NominalLowPressureCalculatedParameter>()
                .WithVariableId("Nominal zero pressure point")
                .WithTitle("Nominal low pressure");
        }
    }
}
