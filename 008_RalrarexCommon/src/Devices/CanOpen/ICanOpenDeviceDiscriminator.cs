using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Identifies the device and provides specific information
/// </summary>
public interface ICanOpenDeviceDiscriminator : IIdentifyCanOpenDevice
{
    /// <summary>
    /// Vendor Ids of compatible devices
    /// </summary>
    uint[] VendorIds { get; }

    /// <summary>
    /// Product Codes of compatible devices
    /// </summary>
    uint[] ProductCodes { get; }
}
