/*
 * Identifies one port of an IO-Link master. The display name pads the port number to two digits,
 * and the unique id pads it to four after the master's id, e.g. master "M1", port 3 gives "Port
 * 03" and "IOLPORT_M1_0003".
 */
namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Identity class of an ioLinkPort
    /// </summary>
    public class IoLinkPortIdentity : Identity
    {
        public IoLinkPortIdentity(string masterUniqueId, int portNumber)
            : base($"Port {portNumber:D2}", $"IOLPORT_{masterUniqueId}_{portNumber:D4}")
        {
            MasterUniqueId = masterUniqueId;
            PortNumber = portNumber;
        }

        public string MasterUniqueId { get; }

        public int PortNumber { get; }
    }
}
