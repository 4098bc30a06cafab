/*
 * Declares the chart keys for the docs; MeasurementValue is the only one.
 */
namespace Ralrarex.Plugins.Sensors.AxMvp.Docs
{
    public enum ChartKeys
    {
        MeasurementValue
    }
}
