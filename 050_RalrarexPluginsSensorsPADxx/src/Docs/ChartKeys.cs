/*
 * Keys that select stored settings for each chart in these documents.
 */
namespace Ralrarex.Plugins.Sensors.PADxx.Docs;

public enum ChartKeys
{
    SignalLevel,
    MeasurementValue,
    AccumulatedValue,
    Switch1Binary,
    Switch2Binary
}
