/*
 * Computes the pressure scaling factor as 10 to the power of the pressure coefficient, times 1e-5,
 * times the unit conversion factor; coefficient 3 with conversion factor 1 gives 0.01.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;
using System;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

internal class PbsnPressureParameterUtils
{
    public static double GetScalingFactor(PressureUnitParameter unitParameter, PressureCoefficientParameter pressureCoefficientParameter)
    {
        return Math.Pow(10, pressureCoefficientParameter.Value) * 1e-5 * UnitFactors.GetConversionFactor(unitParameter.Unit);
    }
}
