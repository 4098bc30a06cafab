/*
 * Derives the pressure range of the fitted cell, in millibar, from CellTypeParameter and
 * MeasurementTypeParameter, and derives a unit from the cell type's state title. The framework
 * calls the two delegates installed in the constructor. Both delegates ignore their argument and
 * fetch the source parameters themselves. The min and max float parameters read this limiter as
 * their input.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    #region public classes

    #region [Values]

    #region [CalculatedLong]

    /// <summary>
    /// Calculated value for <see cref="CalculatedLongParameter"/>
    /// </summary>
    public class CellTypeLimitsParameterCalculated : CalculatedLongParameterDecoratorBase
    {
        #region [Public Methods]

        public CellTypeLimitsParameterCalculated(CalculatedLongParameter parameter) : base(parameter)
        {

            parameter.CalcLimiterFunc = CalcLimiterFunc;
            parameter.CalcUnitFunc = CalcUnitFunc;
        }

        private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
        {
            var cellTypeFlagsParameter = GetSourceParameter<CellTypeParameter>();
            // Without a device state, no unit can be inferred.
            if (cellTypeFlagsParameter.ActualDeviceState == null)
            {
                return Unit.None;
            }

            // The test is case-sensitive, and any title without "Bar" yields Psi.
            if (cellTypeFlagsParameter.ActualDeviceState.Title.Contains("Bar"))
            {
                return Unit.Pascal;
            }

            return Unit.Psi;
        }

        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            return CalculateCellLimits();
        }

        private INumericLimiter CalculateCellLimits()
        {
            var measTypeParameter = GetSourceParameter<MeasurementTypeParameter>();
            var cellTypeParameter = GetSourceParameter<CellTypeParameter>();
            // CellLimitsInMilliBar stays null until CellTypeParameter has handled its first value
            // change; callers then get no limiter.
            if (cellTypeParameter.CellLimitsInMilliBar == null)
            {
                return null;
            }
            var min = cellTypeParameter.CellLimitsInMilliBar.Min;
            var max = cellTypeParameter.CellLimitsInMilliBar.Max;

            // For absolute measurement the lower bound is set to 0, so a Type3 cell, -1000 to 5000
            // mbar, becomes 0 to 5000.
            if (measTypeParameter.ActualStateFlag is MeasurementTypeParameter.States state && state == MeasurementTypeParameter.States.Absolute)
            {
                min = 0;
            }

            return new NumericLimiter(min, max);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedLongParameterBuilder<CellTypeLimitsParameterCalculated>();
        }

        #endregion [Public Methods]
    }

    #endregion [CalculatedLong]

    #endregion [Values]

    #endregion public classes

}
