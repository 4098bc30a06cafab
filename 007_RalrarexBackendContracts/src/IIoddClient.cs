/*
 * Contract for the IODD service: search devices by vendor and device ids or names, download one
 * IODD file, check for an update with a stated reason, and test whether the service is available.
 */
using System.IO;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface IIoddClient
    {
        Task<FileInfo> DownloadIodd(int vendorId, int deviceId);
        Task<IoddSearchResult> SearchIodds(int vendorId, int deviceId, string vendorName, string deviceName);
        /// <summary>
        /// The reason comes from IoddSearchReason, and the answer is an IoLinkSensorInfo holding a
        /// file name.
        /// </summary>
        Task<IoLinkSensorInfo> CheckForIoddUpdate(int vendorId, int deviceId, IoddSearchReason reason);
        Task<bool> GetIoddServiceAvailable();
    }
}
