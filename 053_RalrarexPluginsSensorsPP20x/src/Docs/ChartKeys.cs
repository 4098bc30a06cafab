/*
 * Keys passed to CreateChartSettingSelector to pick each chart's stored settings.
 */
namespace Ralrarex.Plugins.Sensors.PP20x.Docs;

public enum ChartKeys
{
    Ssc1Binary,
    Ssc2Binary,
    ProcessTemperature,
    Pressure
}
