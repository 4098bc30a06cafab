using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

public class UnitFactors
{
    /// <summary>
    /// Returns how many of the target unit equal 1 bar.
    /// </summary>
    public static double GetConversionFactor(Unit unit)
    {
        double conversionFactor = 0;
        switch (unit)
        {
            case Unit.Bar:
                conversionFactor = 1;
                break;
            case Unit.mbar:
                conversionFactor = 1000;
                break;
            case Unit.psi:
                conversionFactor = 14.5037744;
                break;
            case Unit.kPa:
                conversionFactor = 100;
                break;
            case Unit.MPa:
                conversionFactor = 0.1;
                break;
            case Unit.kgf_cm2:
                conversionFactor = 1.01972;
                break;
            case Unit.kgf_m2:
                conversionFactor = 10.1972;
                break;
            case Unit.atm:
                conversionFactor = 0.98692;
                break;
            case Unit.mmHg:
                conversionFactor = 750.062;
                break;
            case Unit.inch_hg:
                conversionFactor = 29.53;
                break;
            case Unit.inhg:
                conversionFactor = 401.463079;
                break;
            case Unit.mmH2O:
                conversionFactor = 10197.1621;
                break;
            case Unit.inh2o:
                conversionFactor = 33.455257;
                break;
            // These units have no factor and fall through to return 0, the same as any unlisted
            // unit, which makes later scaling collapse or divide by zero.
            case Unit.cmH2O70:
            case Unit.cmH20_70:
            case Unit.mlH2O:
            case Unit.FtH2O:
            case Unit.pH2O:
            case Unit.inmlc:
            case Unit.kg_cm:
            case Unit.t_m2:
                break;
        }
        return conversionFactor;
    }
}
