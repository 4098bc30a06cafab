/*
 * Identity and capability data of an IO-Link device, including ids, revisions, process data sizes
 * and supported modes.
 */
namespace Ralrarex.Common.Devices.IoLink;

public interface IDeviceInfo
{
    string ProductName { get; }
    string ProductId { get; }
    string SerialNumber { get; }
    IoLinkRevision Revision { get; set; }
    /// <summary>
    /// Input and output sizes come in both bit and byte forms, and each is settable on its own.
    /// </summary>
    int PdiBitCount { get; set; }
    int PdiByteCount { get; set; }
    int PdoBitCount { get; set; }
    int PdoByteCount { get; set; }
    int VendorId { get; set; }
    int DeviceId { get; set; }
    bool IsduSupport { get; set; }
    bool SioSupport { get; set; }
    string FirmwareRevision { get; }
    string HardwareRevision { get; }
}
