/*
 * Contract for querying the latest catalog's CatalogInfo and for downloading that catalog to a
 * local file.
 */
using System.IO;
using System.Threading.Tasks;

namespace Ralrarex.Backend.Contracts
{
    public interface ICatalogClient
    {
        Task<CatalogInfo> GetLatestCatalogVersion();

        Task<FileInfo> DownloadLatestCatalog();
    }
}
