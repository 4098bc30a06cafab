/*
 * Exposes the upper pressure limit of the fitted cell as a read-only float in the user's pressure
 * unit. The wrapped CalculatedFloatParameter calls back into three delegates set in the
 * constructor. Each delegate ignores its argument collection and pulls
 * CellTypeLimitsParameterCalculated, whose limiter holds millibar values, and
 * PressureUnitParameter through GetSourceParameter. The scaled value and the limiter therefore
 * follow those two source parameters.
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
    public class CellPressureMaxCalculatedFloatParameter : CalculatedFloatParameterDecoratorBase
    {
        #region [Public Methods]

        /// <summary>
        /// Installs the calculation delegates on the wrapped parameter so that it gets its value,
        /// range and unit from this decorator.
        /// </summary>
        public CellPressureMaxCalculatedFloatParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = CalcScaleFunc;
            parameter.CalcLimiterFunc = CalcLimiterFunc;
            parameter.CalcUnitFunc = CalcUnitFunc;
        }

        /// <summary>
        /// The unit comes straight from the pressure-unit source, so it matches the factor used for
        /// the value and the limiter.
        /// </summary>
        private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
        {
            var pressureUnitParameter = GetSourceParameter<PressureUnitParameter>();
            return pressureUnitParameter.Unit;
        }

        /// <summary>
        /// Truncates each millibar limit to a whole number, scales it by 0.001 and by the
        /// UnitFactors factor for the current unit, then widens the range outward to integers. With
        /// limits 0 and 344.738 and a factor of 1, the bounds become 0 and 0.344 and the limiter is
        /// 0 to 1, so the unrounded value from CalcScaleFunc still fits.
        /// </summary>
        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            var cellTypeIndicatorLimiter = GetSourceParameter<CellTypeLimitsParameterCalculated>();
            var unitParameter = GetSourceParameter<PressureUnitParameter>();
            var min = (long)cellTypeIndicatorLimiter.Limiter.Min * 0.001 * UnitFactors.GetConversionFactor(unitParameter.Unit);
            var max = (long)cellTypeIndicatorLimiter.Limiter.Max * 0.001 * UnitFactors.GetConversionFactor(unitParameter.Unit);
            return new NumericLimiter(Math.Floor(min), Math.Ceiling(max));
        }

        /// <summary>
        /// Same conversion as the upper bound in CalcLimiterFunc, but without rounding.
        /// </summary>
        private double CalcScaleFunc(ICollection<IDeviceParameter> arg)
        {
            var cellTypeIndicatorLimiter = GetSourceParameter<CellTypeLimitsParameterCalculated>();
            var unitParameter = GetSourceParameter<PressureUnitParameter>();
            var max = (long)cellTypeIndicatorLimiter.Limiter.Max * 0.001 * UnitFactors.GetConversionFactor(unitParameter.Unit);
            return max;
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<CellPressureMaxCalculatedFloatParameter>()
                .WithTitle("Cell pressure max").WithNumberFormat(NumberFormat.TwoDecimal);
        }

        #endregion [Public Methods]
    }

    #endregion [CalculatedFloat]

    #endregion [Values]

    #endregion public classes
}
