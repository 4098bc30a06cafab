/*
 * Supplies the input files for parsing: one connections file and a sequence of FDD files.
 */
using System.Collections.Generic;
using System.IO;
using Ralrarex.Common.Flex.FirmwareUpdate;
using Ralrarex.Common.Logging;
using MoreLinq;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    public interface IFddFileProvider
    {
        FileInfo GetDeviceConnections();
        IEnumerable<FileInfo> GetFddFiles();
    }
}
