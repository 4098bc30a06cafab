/*
 * Produces a display text of the fitted cell's range, such as "-15 .. 70 psi". It builds the text
 * from CellTypeParameter's millibar limits and state title and from MeasurementTypeParameter. The
 * constructor installs CalcValueFunc as the wrapped parameter's value delegate, which ignores its
 * argument and fetches the sources itself.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    #region public classes

    #region [Values]

    #region [CalculatedString]

    /// <summary>
    /// Calculated value for <see cref="CalculatedStringParameter"/>
    /// </summary>
    public class CellTypeStringParameterCalculated : CalculatedStringParameterDecoratorBase
    {
        #region [Public Methods]

        public CellTypeStringParameterCalculated(CalculatedStringParameter parameter) : base(parameter)
        {
            parameter.CalcValueFunc = CalcValueFunc;
        }

        /// <summary>
        /// Builds a range text for display. The limits are read in millibar and converted to bar or psi.
        /// </summary>
        private string CalcValueFunc(ICollection<IDeviceParameter> arg)
        {
            var measTypeParameter = GetSourceParameter<MeasurementTypeParameter>();
            var cellTypeParameter = GetSourceParameter<CellTypeParameter>();
            // If either input is missing, as before the first cell-type change or with no device
            // state, the result is the fixed text "N/A".
            if (cellTypeParameter.CellLimitsInMilliBar == null || cellTypeParameter.ActualDeviceState == null)
            {
                return "N/A";
            }
            var unitString = cellTypeParameter.ActualDeviceState.Title.Contains("Bar") ? "Bar" : "psi";
            // Uses 1000 mbar per bar, or 68.9476 mbar per psi, which is the inverse of the factor
            // CellTypeParameter applied.
            var milliBarPerUnit = unitString == "Bar" ? 1000d : 68.9476d;
            var min = cellTypeParameter.CellLimitsInMilliBar.Min / milliBarPerUnit;
            var max = cellTypeParameter.CellLimitsInMilliBar.Max / milliBarPerUnit;
            // Absolute measurement shows 0 as the lower bound, matching
            // CellTypeLimitsParameterCalculated.
            if (measTypeParameter.ActualStateFlag is MeasurementTypeParameter.States state && state == MeasurementTypeParameter.States.Absolute)
            {
                min = 0;
            }
            // The 0.### format drops trailing zeros and rounding noise. Type131 divides -1034.214
            // and 4826.332 by 68.9476 and prints "-15 .. 70 psi"; Type1 prints "0 .. 0.345 Bar".
            return $"{min:0.###} .. {max:0.###} {unitString}";
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedStringParameterBuilder<CellTypeStringParameterCalculated>().WithTitle("Cell type");
        }

        #endregion [Public Methods]
    }

    #endregion [CalculatedString]

    #endregion [Values]

    #endregion public classes
}
