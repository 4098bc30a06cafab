using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// The installed IODDs; a sensor takes the one of its vendor and device id.
    /// </summary>
    public interface IIoddManager
    {
        /// <summary>
        /// True once the installed IODDs are indexed.
        /// </summary>
        bool HasLoaded { get; }

        /// <summary>
        /// Null when no IODD of the device is installed.
        /// </summary>
        Iodd FindIodd(int vendorId, int deviceId);

        /// <summary>
        /// The installed IODD of the vendor that names the product (article number) among its
        /// device variants; null when none does.
        /// </summary>
        Iodd FindIoddByProductId(int vendorId, string productId);

        /// <summary>
        /// The installed IODDs by vendor id.
        /// </summary>
        Dictionary<int, IoddVendorIndex> GetIoddsByVendor();

        /// <summary>
        /// The IODD files of a folder (not installed).
        /// </summary>
        IEnumerable<IoddInfo> LoadIoddInfosFromFolder(string path);

        /// <summary>
        /// Installs one IODD file (XML or package); append publishes it, notify tells the user why
        /// it was not installed.
        /// </summary>
        IoddImportResult ImportIodd(string filePath, bool append, bool notify);

        IoddFileImportResult ImportIodds(IEnumerable<string> fileNames);

        /// <summary>
        /// Deletes the installed IODD; notify tells the user.
        /// </summary>
        void RemoveIodd(Iodd iodd, bool notify);

        void RemoveIoddsForVendor(int vendorId);
    }
}
