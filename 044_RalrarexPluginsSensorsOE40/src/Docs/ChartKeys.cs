namespace Ralrarex.Plugins.Sensors.OE40.Docs
{
    /// <summary>
    /// Identifies each chart of the OE40's documents, in the form of its siblings' chart keys.
    /// </summary>
    public enum ChartKeys
    {
        Ssc1Binary,
        Ssc2Binary,
        MeasurementValue,
        SioBinary,
        LineSignal
    }
}
