/*
 * Lists the integer port operating modes, numbered 0 to 3: disabled, digital input, digital output
 * and IO-Link.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public enum PortMode : int
    {
        Disabled = 0,
        DigitalIn = 1,
        DigitalOut = 2,
        IoLink = 3,
    }
}
