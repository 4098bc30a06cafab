/*
 * Maps between the device's pScale numbers and a pressure unit by a linear model. A pScale of
 * 10000 is the cell's lower limit and 50000 is its upper limit, both given in bar and multiplied
 * by the unit factor. UnitToPScale inverts PScaleToUnit.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

public class PScaleHandler
{
    public static double PScaleToUnit(double pScale, double cellUpperBar, double cellLowerBar, Unit unit, bool isOffsetParameter = false)
    {
        var (alpha, beta) = CalculateAlphaAndBeta(cellUpperBar, cellLowerBar, unit);

        if (isOffsetParameter)
        {
            // For offsets, beta is dropped, so only the span scaling applies.
            beta = 0;
        }
        
        // Example: for a cell of 0 to 10 bar in Bar, alpha is 10/40000 = 0.00025, so a pScale of
        // 30000 gives 0.00025 × 20000 = 5 bar.
        return alpha * (pScale - 10000) + beta;
    }

    public static double UnitToPScale(double unitValue, double cellUpperBar, double cellLowerBar, Unit unit, bool isOffsetParameter = false)
    {
        var (alpha, beta) = CalculateAlphaAndBeta(cellUpperBar, cellLowerBar, unit);

        if (isOffsetParameter)
        {
            beta = 0;
        }
        
        return (unitValue - beta) / alpha + 10000;
    }

    private static (double alpha, double beta) CalculateAlphaAndBeta(double cellUpperBar, double cellLowerBar, Unit unit)
    {
        var conversionFactor = UnitFactors.GetConversionFactor(unit);
        
        // The 40000 steps between pScale 10000 and 50000 span the whole cell range.
        var alpha = (cellUpperBar - cellLowerBar) * conversionFactor / 40000.0;
        var beta = cellLowerBar * conversionFactor;

        return (alpha, beta);
    }
}
