/*
 * Builds a flex device's identity from a DeviceInfo by copying its fields and deriving two ids: a
 * per-device UniqueId and a per-product CompatibilityId.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Flex.Devices;

/// <summary>
/// Identity for flex devices
/// </summary>
public class FlexDeviceIdentity : IIdentity, IHaveCompatibilityId
{
    /// <summary>
    /// Constructor generating identity from <see cref="DeviceInfo"/>
    /// </summary>
    /// <param name="deviceInfo"></param>
    public FlexDeviceIdentity(DeviceInfo deviceInfo)
    {
        Name = deviceInfo.Name;
        // Joins protocol, product and serial, so "Slim", "P1" and "123" give "Flex_Slim_P1_123". A
        // null part becomes empty, as in "Flex__P1_123".
        UniqueId = $"Flex_{deviceInfo.ProtocolType}_{deviceInfo.ProductId}_{deviceInfo.SerialNumber}";
        // CompatibilityId is computed from ProductId on each read, so all devices of one product
        // share "Flex_P1" while their UniqueIds differ by serial number.
        ProductId = deviceInfo.ProductId;
        ProductionDate = deviceInfo.ProductionDate;
        SerialNumber = deviceInfo.SerialNumber;
        HwVersion = deviceInfo.HardwareVersion;
        FirmwareVersion = deviceInfo.FirmwareVersion;
        ApplicationTag = deviceInfo.ApplicationTag;
    }

    /// <inheritdoc />
    public string Name { get; }

    /// <inheritdoc />
    public string ProductId { get; private set; }

    /// <inheritdoc />
    public string UniqueId { get; set; }

    /// <inheritdoc />
    public string SerialNumber { get; set; }

    /// <inheritdoc />
    public string ProductionDate { get; set; }

    /// <inheritdoc />
    public string ApplicationTag { get; set; }

    /// <inheritdoc />
    public string HwVersion { get; set; }

    /// <inheritdoc />
    public string FirmwareVersion { get; set; }

    /// <inheritdoc />
    public string CompatibilityId => $"Flex_{ProductId}";
}
