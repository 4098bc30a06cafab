/*
 * Numeric identifiers of device routines for saving settings to the device and for a factory
 * reset.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx
{
    public enum HogRoutines
    {
        SaveToDevice = 0xFF02,
        FactoryReset = 0xFFA3
    }
}
