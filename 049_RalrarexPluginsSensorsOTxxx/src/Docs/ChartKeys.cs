/*
 * Enumerates the keys that identify charts: binary channel states, quality and alarm bits,
 * distance and quality values, switch counts and histograms.
 */
namespace Ralrarex.Plugins.Sensors.OTxxx.Docs;

public enum ChartKeys
{
    Ssc1Binary,
    Ssc2Binary,
    Ssc4Binary,
    QualityBit,
    AlarmBit,
    Distance,
    QualityValue,
    Ssc1SwitchCount,
    Ssc2SwitchCount,
    Ssc3SwitchCount,
    Ssc4SwitchCount,
    AnalogOutputConfiguration,
    DeviceTemperatureLifetimeHistogram,
    PowerSupplyVoltageLifetimeHistogram,
    DistanceResettableHistogram,
}
