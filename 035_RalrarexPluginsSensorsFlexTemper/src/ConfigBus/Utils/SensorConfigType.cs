/*
 * Two sensor configuration kinds: Rtd and Tc, in that order.
 */
namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils
{
    public enum SensorConfigType
    {
        Rtd,
        Tc
    }
}
