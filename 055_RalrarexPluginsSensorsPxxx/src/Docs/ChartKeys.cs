/*
 * Identifiers that each chart definition uses as its ChartIdentifier.
 */
namespace Ralrarex.Plugins.Sensors.Pxxx.Docs;

public enum ChartKeys
{
    MeasurementSettings,
    Ssc1Binary,
    Ssc2Binary,
    Ssc1Measurement,
    Ssc2Measurement,
    DisplaySettings,
    CalibrationSettings
}
