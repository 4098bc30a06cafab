/*
 * A plain string holder for a device's identifying data; FlexDeviceIdentity copies most of its
 * fields and builds its UniqueId from ProtocolType, ProductId and SerialNumber.
 */
namespace Ralrarex.Common.Flex.Devices;

public class DeviceInfo
{
    public string Name { get; set; }
    public string ProtocolType { get; set; }
    public string ProductId { get; set; }
    public string UniqueId { get; set; }
    public string ProductionDate { get; set; }
    public string ApplicationTag { get; set; }
    public string FirmwareVersion { get; set; }
    public string HardwareVersion { get; set; }
    public string SerialNumber { get; set; }
    public string ProductName { get; set; }
    public string ImageResourceUri { get; set; }
}
