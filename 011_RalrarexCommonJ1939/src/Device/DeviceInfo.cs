/*
 * Pairs a J1939 device name with its bus address; both can be reassigned.
 */
using Ralrarex.Common.J1939.Protocol;

namespace Ralrarex.Common.J1939.Device;

public class DeviceInfo(DeviceName j1939DeviceName, byte address)
{
    public DeviceName J1939DeviceName { get; set; } = j1939DeviceName;
    public byte Address { get; set; } = address;
}
