/*
 * Names twenty chart kinds with explicit, unique integer keys 0 to 19 without gaps, so each name
 * keeps its number even if members are reordered.
 */
namespace Ralrarex.Plugins.Sensors.RR30.Docs
{
    public enum ChartKeys
    {
        Ssc1Binary = 0,
        Ssc2Binary = 1,
        Ssc4Binary = 2,
        QualityBit = 3,
        Ssc1SwitchCount = 4,
        Ssc2SwitchCount = 5,
        Ssc4SwitchCount = 6,
        Distance1 = 7,
        Distance2 = 8,
        Amplitude1 = 9,
        Amplitude2 = 10,
        Velocity = 11,
        AnalogOutputConfiguration = 12,
        QualityValue = 13,
        FastFourierTransformation = 14,
        CapturedPeaks = 15,
        DistanceResettableHistogram = 16,
        VelocityResettableHistogram = 17,
        VoltageHistogram = 18,
        /// <summary>
        /// A new member takes 20 to keep the keys gap-free.
        /// </summary>
        TemperatureHistogram = 19,
    }
}
