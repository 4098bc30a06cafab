/*
 * Keys naming charts; Ssc2Binary identifies the SSC 2 state-over-time chart.
 */
namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs;

public enum ChartKeys
{
    MeasurementValue,
    LineSignal,
    Ssc1Binary,
    Ssc2Binary
}
