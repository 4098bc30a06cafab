using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Sdl.Devices;

/// <summary>
/// The identity an SDL sensor reports in its device information (vendor, product, variant and
/// profile ids, serial number and product name) at its node. The serial number names the sensor.
/// </summary>
public class SdlSensorIdentity : IIdentity, IHaveCompatibilityId, IDeviceInfo
{
    public int NodeId { get; init; }

    public uint VendorId { get; init; }

    public uint ProfileId { get; init; }

    public uint ProductId { get; init; }

    public uint VariantId { get; init; }

    uint IDeviceInfo.ProductVariantId => VariantId;

    public string SerialNumber { get; init; }

    public string ProductName { get; init; }

    public string Name => SerialNumber;

    public string UniqueId => $"SDL_{VendorId:X4}_{ProductId:X4}_{SerialNumber}";

    /// <summary>
    /// Sensors of one product and variant share their signals and settings.
    /// </summary>
    public string CompatibilityId => $"SDL_{VendorId:X4}_{ProductId:X4}_{VariantId:X4}";
}
