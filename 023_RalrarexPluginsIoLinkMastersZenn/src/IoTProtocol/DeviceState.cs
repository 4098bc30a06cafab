/*
 * Holds one port's device status together with the return code of the request that read it.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class DeviceState
    {
        public int PortId { get; set; }

        public PortState State { get; set; }

        public ReturnCode ReturnCode { get; set; }
    }
}
