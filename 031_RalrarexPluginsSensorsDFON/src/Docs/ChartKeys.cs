/*
 * Keys for chart setting selectors. The relay chart uses DisplaySettings.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Docs;

public enum ChartKeys
{
    Temperature,
    MeasurementSettings,
    DisplaySettings
}
