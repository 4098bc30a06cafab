using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// A node found on a channel by a discovery, with the identity it reported.
/// </summary>
public class DiscoveredCanOpenDevice
{
    public DiscoveredCanOpenDevice(int nodeId, ICanChannel channel, DeviceInfo deviceInfo)
    {
        NodeId = nodeId;
        Channel = channel;
        DeviceInfo = deviceInfo;
    }

    public int NodeId { get; }

    public ICanChannel Channel { get; }

    public DeviceInfo DeviceInfo { get; }
}

/// <summary>
/// Identity of a CANopen device: the identity object 0x1018 and the device name 0x1008.
/// </summary>
public class DeviceInfo
{
    public DeviceInfo(long vendorId, long productCode, long serialNumber, string deviceName)
    {
        VendorId = vendorId;
        ProductCode = productCode;
        SerialNumber = serialNumber;
        DeviceName = deviceName;
    }

    public long VendorId { get; }

    public long ProductCode { get; }

    public long SerialNumber { get; }

    public string DeviceName { get; }
}
