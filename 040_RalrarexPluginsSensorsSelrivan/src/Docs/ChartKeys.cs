/*
 * Keys naming the plugin's charts: distance, frequency, per-SSC switch counts and binary states,
 * scales and histograms.
 */
namespace Ralrarex.Plugins.Sensors.Selrivan.Docs;

/// <summary>
/// Members take implicit values 0 to 15 in declaration order, so inserting or reordering renumbers
/// every later key.
/// </summary>
public enum ChartKeys
{
    Distance,
    Frequency,
    Ssc1SwitchCount,
    Ssc2SwitchCount,
    Ssc3SwitchCount,
    Ssc4SwitchCount,
    InputScale,
    AnalogOutputScale,
    Ssc1Binary,
    Ssc2Binary,
    Ssc3Binary,
    Ssc4Binary,
    PowerSupplyVoltageLifetimeHistogram,
    DeviceTemperatureHistogram,
    DistanceResettableHistogram,
    FrequencyResettableHistogram
}
