using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using System.IO;

namespace Ralrarex.Common.Import.IoLink.Loader
{
    /// <summary>
    /// Methods to load IODD or parts of it
    /// </summary>
    public interface IIoddLoader
    {
        /// <summary>
        /// The version must be given to pick the parser for that schema.
        /// </summary>
        IODevice LoadIoDevice(Stream openStream, IoddVersion version);
        /// <summary>
        /// zipPath is only needed when the file comes from a zip archive; it defaults to null.
        /// </summary>
        IoddInfo CreateSourceInfo(Stream openStream, IoddFileType sourceType, string filePath,string zipPath=null);
    }
}
