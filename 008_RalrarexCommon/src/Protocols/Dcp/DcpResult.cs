using System.Net;
using SharpPcap;

namespace Ralrarex.Common.Protocols.Dcp;

/// <summary>
/// A device that answered a DCP search.
/// </summary>
public class DcpResult
{
    /// <summary>
    /// The network adapter the answer came in on.
    /// </summary>
    public ICaptureDevice CaptureDevice { get; set; }

    /// <summary>
    /// The device's MAC address, as "00-0E-CF-12-34-56".
    /// </summary>
    public string MacAddress { get; set; }

    public IPAddress IpAddress { get; set; }

    public IPAddress SubnetMask { get; set; }

    public IPAddress Gateway { get; set; }

    public ushort VendorId { get; set; }

    public ushort DeviceId { get; set; }
}
