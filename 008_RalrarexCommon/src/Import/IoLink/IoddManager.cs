using System;
using System.IO;
using System.Linq;
using Ralrarex.Common.Configuration;

namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// The IODDs installed in the program's data folder, indexed by the importer on first use; of
    /// several files of one device the newest release is found.
    /// </summary>
    public class IoddManager : IIoddManager
    {
        private const string IoddFolderName = "Iodd";

        private readonly Lazy<InstalledIodds> _installedIodds;

        public IoddManager(IIoddImporter ioddImporter, IPathConfiguration pathConfiguration)
        {
            _installedIodds = new Lazy<InstalledIodds>(() => ioddImporter.ImportAllIodds(
                Directory.CreateDirectory(Path.Combine(pathConfiguration.DataPath, IoddFolderName)).FullName));
        }

        public Iodd FindIodd(int vendorId, int deviceId)
        {
            return _installedIodds.Value.Vendors.TryGetValue(vendorId, out var vendor)
                   && vendor.Devices.TryGetValue(deviceId, out var device)
                ? device.Iodd
                : null;
        }

        public Iodd FindIoddByProductId(int vendorId, string productId)
        {
            return _installedIodds.Value.Vendors.TryGetValue(vendorId, out var vendor)
                ? vendor.Devices.Values.Select(device => device.Iodd)
                    .FirstOrDefault(iodd => iodd.DeviceVariants.Any(variant => variant.ProductId == productId))
                : null;
        }
    }
}
