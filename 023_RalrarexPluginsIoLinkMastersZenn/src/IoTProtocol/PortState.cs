/*
 * Lists the integer IO-Link port states 0 to 4; the device-state reads cast received long values
 * straight into this enum.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public enum PortState : int
    {
        NotConnected = 0,
        Preoperate = 1,
        Operate = 2,
        Error = 3,
        Startup = 4
    }
}
