/*
 * Names the two charts of a device document, each of which looks up its own settings by its key.
 */
namespace Ralrarex.Plugins.Sensors.OGxxx.Docs
{
    public enum ChartKeys
    {
        Ssc1Binary,

        MeasurementValue
    }
}
