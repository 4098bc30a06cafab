/*
 * Decides whether a device can be updated, reports available firmware, and runs manual or
 * automatic updates.
 */
namespace Ralrarex.Common.Devices
{
    public interface IFirmwareUpdateManager
    {
        bool IsDeviceUpdateable(IDevice device);

        FirmwareUpdateInfo CheckForFirmwareUpdate(IDevice device);

        Task UpdateFirmwareManual(IDevice device);

        Task UpdateFirmwareAutomatic(IDevice device);
    }
}
