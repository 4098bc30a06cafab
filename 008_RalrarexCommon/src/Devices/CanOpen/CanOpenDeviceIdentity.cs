namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// What a CANopen device tells about itself: device type (1000h), identity object (1018h: vendor
/// ID, product code, revision and serial number) and software version (100Ah).
/// </summary>
public class CanOpenDeviceIdentity : Identity
{
    public CanOpenDeviceIdentity(string name, string uniqueId, uint deviceType, uint vendorId, uint productCode, uint revisionNumber,
        string serialNumber, string softwareVersion)
        : base(name, uniqueId)
    {
        DeviceType = deviceType;
        VendorId = vendorId;
        ProductCode = productCode;
        RevisionNumber = revisionNumber;
        SerialNumber = serialNumber;
        SoftwareVersion = softwareVersion;
    }

    public uint DeviceType { get; }

    public uint VendorId { get; }

    public uint ProductCode { get; }

    public uint RevisionNumber { get; }

    public string SerialNumber { get; }

    public string SoftwareVersion { get; }
}
