using Ralrarex.Common.Devices;
using Ralrarex.Common.J1939.Protocol;

namespace Ralrarex.Common.J1939.Device;

/// <summary>
/// Identity of one J1939 node. The unique id comes from the 64-bit NAME value, so two nodes with
/// the same NAME share an id.
/// </summary>
public class J1939DeviceIdentity : Identity
{
    public string PartNumber { get; set; } = string.Empty;
    public string PartRevision { get; set; } = string.Empty;
    public string SerialNumber { get; set; } = string.Empty;

    public string DeviceType { get; set; } = string.Empty;

    public string Manufacturer { get; set; } = string.Empty;
    
    public string BootloaderFirmwareVersion { get; set; } = string.Empty;
    public string ApplicationFirmwareVersion { get; set; } = string.Empty;
    
    //Byte array from pgn 64965 with ascii decoding. For non Lorsavo sensors that do not match the standard LORSAVO SSSSSSSSS,HHHH,XX,XXXXXXXXXXX,*****
    public string NonLorsavoEcuInfo { get; set; } = string.Empty;
    //Byte array from pgn 65242 with ascii decoding. For non Lorsavo sensors that do not match the standard BLFW*BFW*VERSION.AddString,NOT_CERTIFIED
    public string NonLorsavoSoftwareInfo { get; set; } = string.Empty;

    public J1939DeviceIdentity(string name, DeviceName deviceName) : base(name, GetUniqueId(deviceName))
    {
        DeviceName = deviceName;
    }

    public DeviceName DeviceName { get; set; }

    public int ManufacturerCode { get; set; }

    public int DeviceId { get; set; }

    private static string? GetUniqueId(DeviceName deviceName)
    {
        // With a null deviceName the id is null.
        return deviceName?.Value.ToString();
    }
}
