using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    /// <summary>
    /// The device descriptions are the *.fdd files of the folder "Fdd" in the assets; the
    /// connection list beside them is "DeviceConnections.json".
    /// </summary>
    public class FddFileProvider : IFddFileProvider
    {
        public const string FddFolderName = "Fdd";
        public const string FddSearchPattern = "*.fdd";
        public const string DeviceConnectionsFileName = "DeviceConnections.json";

        private readonly IPathConfiguration _pathConfiguration;

        public FddFileProvider(IPathConfiguration pathConfiguration)
        {
            _pathConfiguration = pathConfiguration;
        }

        private DirectoryInfo FddFolder => new(Path.Combine(_pathConfiguration.AssetsPath, FddFolderName));

        public FileInfo GetDeviceConnections()
        {
            return new FileInfo(Path.Combine(FddFolder.FullName, DeviceConnectionsFileName));
        }

        /// <summary>
        /// In name order; none when the folder is missing.
        /// </summary>
        public IEnumerable<FileInfo> GetFddFiles()
        {
            return FddFolder.Exists
                ? FddFolder.GetFiles(FddSearchPattern).OrderBy(f => f.Name).ToList()
                : Enumerable.Empty<FileInfo>();
        }
    }
}
