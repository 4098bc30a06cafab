/*
 * Chart identifiers; the channel document bases set Ssc1Binary and Ssc2Binary as ChartIdentifier.
 */
namespace Ralrarex.Plugins.Sensors.OM60.Docs
{
    public enum ChartKeys
    {
        Ssc1Binary,
        Ssc2Binary,
        DataAcquisitionMeasurement,
        Ssc1Measurement,
        Ssc2Measurement,
        SioMeasurement,
        SioBinary,
        LineSignal
    }
}
