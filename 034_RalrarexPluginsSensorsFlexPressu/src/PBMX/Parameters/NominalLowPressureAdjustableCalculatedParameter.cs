/*
 * Presents the raw adjustable zero-pressure value as an editable floating-point pressure in the
 * selected pressure unit and exponent, and turns edits back into the raw value. The constructor
 * points the wrapped CalculatedFloatParameter's callbacks at this class's methods, so reads,
 * limits, unit and number-format queries all run through them. Reads convert with
 * PbmxPressureParameterUtils.CalculateUnitValue, and writes convert back with
 * CalculateRawPressureValue. The editable range is derived from the nominal low and high pressures
 * and the adjustable high pressure, so GetSourceParameter must be able to resolve all of them when
 * limits are computed.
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
    /// Wraps a calculated float parameter whose value is derived from, and written back to,
    /// NominalLowPressureAdjustableParameter.
    /// </summary>
    public class NominalLowPressureAdjustableCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        public NominalLowPressureAdjustableCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Setting the hooks here routes every calculation of the wrapped parameter to this
            // instance's methods.
            parameter.CalcScaledValueFunc = CalcScaledValueFunc;
            parameter.CalcLimiterFunc = CalcLimiterFunc;
            parameter.CalcUnitFunc = CalcUnitFunc;
            parameter.CalcNumberFormatFunc = CalcNumberFormatFunc;
            parameter.WriteScaledValueAction = WriteScaledValueAction;
        }

        /// <summary>
        /// Inverse of CalcScaledValueFunc: it takes a value in the current unit and exponent,
        /// converts it to the raw device number and stores it on the adjustable source parameter.
        /// Both directions read the same unit and exponent parameters, so a round trip returns to
        /// the same raw value only if neither has changed in between.
        /// </summary>
        private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scaledValue)
        {
            var sourceParam = GetSourceParameter<NominalLowPressureAdjustableParameter>();
            var sourcePressureUnit = GetSourceParameter<PressureUnitParameter>();
            var sourcePressureExponent = GetSourceParameter<PressureExponentParameter>();

            sourceParam.ScaledValue = PbmxPressureParameterUtils.CalculateRawPressureValue(scaledValue, sourcePressureUnit, sourcePressureExponent);
        }

        /// <summary>
        /// Scientific notation is used whatever unit is selected.
        /// </summary>
        private NumberFormat CalcNumberFormatFunc(ICollection<IDeviceParameter> arg)
        {
            return NumberFormat.Scientific;
        }

        /// <summary>
        /// The unit follows the pressure unit parameter, which is the same one used in the value
        /// conversion.
        /// </summary>
        private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
        {
            var sourcePressureUnit = GetSourceParameter<PressureUnitParameter>();
            return sourcePressureUnit.Unit;
        }

        /// <summary>
        /// presZ and presFs are already unit values taken from the nominal calculated parameters,
        /// and presCustomFs is the adjustable high pressure converted here with the same unit and
        /// exponent. All three are therefore on one scale before they are compared.
        /// </summary>
        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            var highPressureAdjustable = GetSourceParameter<NominalHighPressureAdjustableParameter>();
            var sourcePressureUnit = GetSourceParameter<PressureUnitParameter>();
            var sourcePressureExponent = GetSourceParameter<PressureExponentParameter>();

            var presZ = GetSourceParameter<NominalLowPressureCalculatedParameter>().ScaledValue;
            var presFs = GetSourceParameter<NominalHighPressureCalculatedParameter>().ScaledValue;
            var presCustomFs = PbmxPressureParameterUtils.CalculateUnitValue(highPressureAdjustable, sourcePressureUnit, sourcePressureExponent);

            return CreateLowPressureLimits(presFs, presZ, presCustomFs);
        }

        private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var sourceParam = GetSourceParameter<NominalLowPressureAdjustableParameter>();
            var sourcePressureUnit = GetSourceParameter<PressureUnitParameter>();
            var sourcePressureExponent = GetSourceParameter<PressureExponentParameter>();
            return PbmxPressureParameterUtils.CalculateUnitValue(sourceParam, sourcePressureUnit, sourcePressureExponent);
        }

        /// <summary>
        /// Creates pressure parameter limits for low pressure.
        /// </summary>
        /// <param name="presFs">the nominal high pressure</param>
        /// <param name="presZ">the nominal low pressure</param>
        /// <param name="presCustomFs">the custom pressure</param>
        public static INumericLimiter CreateLowPressureLimits(double presFs, double presZ, double presCustomFs)
        {
            // The upper bound is the smallest of four candidates. For example, presFs 10, presZ 0
            // and presCustomFs 6 give a range of 10 and candidates 10, 5.999, 8 and 4, so the
            // limits run from 0 to 4.
            double presRange = presFs - presZ;
            double limit1 = presFs;
            // The 0.001 offset keeps the low pressure strictly below the adjustable high pressure.
            double limit2 = presCustomFs - 0.001;
            // Caps the low pressure at 80% of the nominal span above the nominal zero point.
            double limit3 = presZ + (presRange) / 100.0 * 80.0;
            // Keeps at least 20% of the nominal span between the low pressure and the adjustable
            // high pressure.
            double limit4 = presCustomFs - (presRange) / 100.0 * 20.0;
            var max = Math.Min(Math.Min(limit1, limit2), Math.Min(limit3, limit4));            
            // The lower bound is the nominal zero point. If presCustomFs lies less than 20% of the
            // span above presZ, max falls below presZ.
            return new NumericLimiter(presZ, max);
        }

        /// <summary>
        /// Produces a builder that creates this decorator under the given variable ID and title.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<NominalLowPressureAdjustableCalculatedParameter>()
                .WithVariableId("Nominal zero pressure point")
                .WithTitle("Low pressure");
        }
    }
}
