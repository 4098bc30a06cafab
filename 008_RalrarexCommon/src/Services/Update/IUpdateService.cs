/*
 * Checks for updates asynchronously and runs an update described by an UpdateInfo.
 */
using System.Threading.Tasks;

namespace Ralrarex.Common.Services.Update
{
    public interface IUpdateService
    {
        Task<UpdateInfo> CheckForUpdates();
        Task RunUpdate(UpdateInfo updateInfo);
    }
}
