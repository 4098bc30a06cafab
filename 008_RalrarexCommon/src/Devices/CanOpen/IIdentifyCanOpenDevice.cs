using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Identifies the device and provides specific information
/// </summary>
public interface IIdentifyCanOpenDevice
{
    /// <summary>
    /// Identifies a device.
    /// </summary>
    /// <param name="deviceInfo"></param>
    /// <param name="sdoService"></param>
    /// <returns>An <see cref="IdentificationResult"/> with identified compatibilityId and version / null if the
    ///     device could not be identified.
    /// </returns>
    Task<IdentificationResult> Identify(DeviceInfo deviceInfo, ISdoService sdoService);
}
