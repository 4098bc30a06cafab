/*
 * Holds one port's process data bytes with the return code of its read; Data stays null until it
 * is assigned.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class ProcessData
    {
        public int PortId { get; set; }
        public byte[] Data { get; set; }
        public ReturnCode ReturnCode { get; set; }
    }
}
