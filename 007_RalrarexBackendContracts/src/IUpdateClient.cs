/*
 * Contract for fetching update information for a given variant, delivered as a FileInfo.
 */
using System.IO;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface IUpdateClient
    {
        Task<FileInfo> GetUpdateInfo(string variant);
    }
}
