using System.Threading.Tasks;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Handling of ZIP files.
    /// </summary>
    public interface IZipFileHandler
    {
        /// <summary>
        /// Extracts the archive into the destination folder.
        /// </summary>
        Task ExtractToDirectory(string zipFile, string destinationDirectory);
    }
}
