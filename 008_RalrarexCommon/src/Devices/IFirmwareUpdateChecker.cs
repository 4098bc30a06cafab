using System.Threading.Tasks;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Finds whether a newer firmware is at hand for a device that it can update.
    /// </summary>
    public interface IFirmwareUpdateChecker
    {
        Task<FirmwareUpdateInfo> IsUpdateAvailable(IDevice device);

        bool CanUpdate(IDevice device);
    }
}
