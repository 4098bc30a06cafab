/*
 * Checks whether a device can be updated and applies a firmware file to it; an update file
 * requester is optional.
 */
namespace Ralrarex.Common.Devices
{
    public interface IFirmwareUpdateHandler
    {
        public IUpdateFileRequester? UpdateFileRequester { get; }

        bool CanUpdate(IDevice device);

        Task<bool> Update(IDevice device, string updateFilePath);
    }
}
