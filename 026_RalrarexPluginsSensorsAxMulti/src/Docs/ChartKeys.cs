/*
 * Holds the key for the measurement value chart.
 */
namespace Ralrarex.Plugins.Sensors.AxMulti.Docs
{
    public enum ChartKeys
    {
        MeasurementValue,
    }
}
