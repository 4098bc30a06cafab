using System.IO;

namespace Ralrarex.Common.UserManagement
{
    /// <summary>
    /// provide offline token information.
    /// </summary>
    public interface IOfflineTokenInfo
    {
        /// <summary>
        /// check if offline token exists.
        /// </summary>
        /// <returns>true if offline token exists, otherwise false.</returns>
        bool TokenExists();

        /// <summary>
        /// return file info array of found .files.
        /// </summary>
        /// <returns>return file info array of found .files.</returns>
        FileInfo[] GetOfflineTokens();
    }
}
