/*
 * Lists four device connection states, from not connected to communication error, numbered 0 to 3.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public enum DeviceStatus : int
    {
        NotConnected = 0,
        Preoperational = 1,
        Operational = 2,
        CommunicationError = 3
    }
}
