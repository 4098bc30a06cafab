/*
 * Exposes the lower pressure limit of the fitted cell as a read-only float in the user's pressure
 * unit. As with the max counterpart, the constructor hooks three delegates into the wrapped
 * CalculatedFloatParameter. Each delegate reads CellTypeLimitsParameterCalculated (millibar
 * limits) and PressureUnitParameter via GetSourceParameter rather than using its argument. Unlike
 * the max parameter, the limiter here is not rounded to whole numbers.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    #region public classes

    #region [Values]

    #region [CalculatedFloat]

    /// <summary>
    /// Calculated value for <see cref="CalculatedFloatParameter"/>
    /// </summary>
    public class CellPressureMinCalculatedFloatParameter : CalculatedFloatParameterDecoratorBase
    {
        #region [Public Methods]

        public CellPressureMinCalculatedFloatParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = CalcScaleFunc;
            parameter.CalcLimiterFunc = CalcLimiterFunc;
            parameter.CalcUnitFunc = CalcUnitFunc;
        }

        /// <summary>
        /// The unit is taken directly from the pressure-unit source, so it matches the factor used
        /// in the value and the limiter.
        /// </summary>
        private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
        {
            var pressureUnitParameter = GetSourceParameter<PressureUnitParameter>();
            return pressureUnitParameter.Unit;
        }

        /// <summary>
        /// Converts both millibar limits the same way as CalcScaleFunc: truncate to long, multiply
        /// by 0.001, then by the UnitFactors factor.
        /// </summary>
        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            var cellTypeIndicatorLimiter = GetSourceParameter<CellTypeLimitsParameterCalculated>();
            var unitParameter = GetSourceParameter<PressureUnitParameter>();
            var min = (long)cellTypeIndicatorLimiter.Limiter.Min * 0.001 * UnitFactors.GetConversionFactor(unitParameter.Unit);
            var max = (long)cellTypeIndicatorLimiter.Limiter.Max * 0.001 * UnitFactors.GetConversionFactor(unitParameter.Unit);
            // Equal bounds would leave no room for any value, as when the cell limits come out 0
            // and 0, so the range is opened to the full double span instead.
            if (min == max)
            {
                return new NumericLimiter(-Double.MaxValue, Double.MaxValue);
            }
            return new NumericLimiter(min, max);
        }

        /// <summary>
        /// Returns the converted lower bound; a limit of -1034.214 mbar truncates to -1034, giving
        /// -1.034 times the unit factor.
        /// </summary>
        private double CalcScaleFunc(ICollection<IDeviceParameter> arg)
        {
            var cellTypeIndicatorLimiter = GetSourceParameter<CellTypeLimitsParameterCalculated>();
            var unitParameter = GetSourceParameter<PressureUnitParameter>();
            var min = (long)cellTypeIndicatorLimiter.Limiter.Min * 0.001 * UnitFactors.GetConversionFactor(unitParameter.Unit);
            return min;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<CellPressureMinCalculatedFloatParameter>()
                .WithTitle("Cell pressure min").WithNumberFormat(NumberFormat.TwoDecimal);
        }

        #endregion [Public Methods]
    }

    #endregion [CalculatedFloat]

    #endregion [Values]

    #endregion public classes
}
