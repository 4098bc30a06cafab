/*
 * Chart keys for temperature, resistance, output current and voltage charts.
 */
namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs
{
    public enum ChartKeys
    {
        Temperature,
        Resistance,
        OutputCurrent,
        Voltage
    }
}
