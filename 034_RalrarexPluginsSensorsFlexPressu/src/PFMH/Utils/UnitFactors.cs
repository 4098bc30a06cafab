/*
 * Returns how many units of the requested pressure unit equal one bar; PScaleHandler multiplies
 * cell limits given in bar by this factor. Units without a listed factor return 0. These include
 * the grouped cases at the end and any enum value not named in the switch.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

public class UnitFactors
{
    public static double GetConversionFactor(Unit unit)
    {
        // The starting value of 0 is what unlisted units return. With a factor of 0,
        // PScaleHandler's alpha becomes 0, so UnitToPScale divides by zero and yields an infinite
        // or NaN double instead of throwing.
        double conversionFactor = 0;
        switch (unit)
        {
            case Unit.Bar:
                conversionFactor = 1;
                break;
            case Unit.Millibar:
                conversionFactor = 1000;
                break;
            case Unit.Psi:
                conversionFactor = 14.5037744;
                break;
            case Unit.Kilopascal:
                conversionFactor = 100;
                break;
            case Unit.Megapascal:
                conversionFactor = 0.1;
                break;
            case Unit.DensityKgInCm2:
                conversionFactor = 1.01972;
                break;
            case Unit.kgf_m2:
                conversionFactor = 10197.1621;
                break;
            case Unit.Atmosphere:
                conversionFactor = 0.98692;
                break;
            case Unit.MercuryInMmHg:
                conversionFactor = 750.062;
                break;
            case Unit.InchOfMercury:
                conversionFactor = 29.53;
                break;
            // This unit shares the factor 29.53 with InchOfMercury.
            case Unit.MercuryInHg:
                conversionFactor = 29.53;
                break;
            case Unit.MillimetersOfWaterColumn:
                // This unit shares the factor 10197.1621 with kgf_m2.
                conversionFactor = 10197.1621;
                break;
            case Unit.InchOfWater:
                conversionFactor = 401.463079;
                break;
            case Unit.MeterOfWater:
                conversionFactor = 10.1972;
                break;
            case Unit.FeetOfWater:
                conversionFactor = 33.455257;
                break;
            // The seven units grouped here leave the switch with the factor still at 0.
            case Unit.cmH2O70:
            case Unit.cmH20_70:
            case Unit.mlH2O:
            case Unit.pH2O:
            case Unit.inmlc:
            case Unit.kg_cm:
            case Unit.t_m2:
                break;
        }
        return conversionFactor;
    }
}
