/*
 * Computes the displayed pressure from three source parameters: the raw actual pressure, the
 * pressure unit and the exponent. All three are handed to
 * PbmxPressureParameterUtils.CalculateUnitValue, and the reported unit comes from the same
 * pressure unit parameter. The constructor stores these methods as delegates on the wrapped
 * calculated parameter, which then calls them for value, limiter and unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class ActualPressureCalculatedParameter : CalculatedFloatParameterDecoratorBase
    {
        public ActualPressureCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = CalcScaledValueFunc;
            // The limiter spans the whole double range, so it adds no bound of its own.
            parameter.CalcLimiterFunc = _ => { return new NumericLimiter(double.MinValue, double.MaxValue); };
            parameter.CalcUnitFunc = CalcUnitFunc;
        }

        private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
        {
            return GetSourceParameter<PressureUnitParameter>().Unit;
        }

        /// <summary>
        /// The argument collection is ignored; every input is fetched through GetSourceParameter
        /// instead.
        /// </summary>
        private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var actualPressure = GetSourceParameter<ActualPressureParameter>();
            var pressureUnit = GetSourceParameter<PressureUnitParameter>();
            var exponent = GetSourceParameter<PressureExponentParameter>();
            return PbmxPressureParameterUtils.CalculateUnitValue(actualPressure, pressureUnit, exponent);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<ActualPressureCalculatedParameter>()
                .WithVariableId("Pressure with Unit")
                .WithTitle("Pressure")
                .WithNumberFormat(NumberFormat.FiveDecimal);
        }
    }
}
