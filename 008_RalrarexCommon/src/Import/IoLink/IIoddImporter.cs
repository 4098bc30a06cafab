/*
 * IODD import contract. It can import every file under a path into InstalledIodds, or import one
 * file using an int-keyed vendor index map. It can also load a single file, and scan a folder for
 * infos or for a set of unique file names.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink
{
    public interface IIoddImporter
    {
        InstalledIodds ImportAllIodds(string importPath);
        Iodd ImportIodd(string fileName, string importPath, Dictionary<int, IoddVendorIndex> vendorDeviceIoddDictionary);
        Iodd LoadIodd(string fileName);
        IEnumerable<IoddInfo> LoadIoddInfosFromFolder(string path);
        HashSet<string> GetIoddFileNames(string path);
    }
}
