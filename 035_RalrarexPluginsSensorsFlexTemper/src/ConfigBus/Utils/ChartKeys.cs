/*
 * Keys naming the charts for current, temperature, range, ohm and mV.
 */
namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils
{
    public enum ChartKeys
    {
        Current,
        Temperature,
        Range,
        Ohm,
        Mv,
    }
}
