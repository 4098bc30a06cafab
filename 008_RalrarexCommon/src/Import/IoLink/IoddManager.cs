/*
 * Keeps the index of installed IODDs, which the importer builds once from the data folder through
 * a Lazy. Start forces that build on a background thread, and any lookup forces it on first use.
 * Lookups, imports and removals share one lock around the vendor dictionaries. Import checks the
 * installed release, has the importer copy the file into the folder, deletes the older file and
 * updates the index. The public import methods then publish its outcome as a single event or as
 * batched ones. Removals delete files first, then drop index entries, then publish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// The IODDs installed in the program's data folder, indexed by the importer at start (or on
    /// first use); of several files of one device the newest release is found. Imported files are
    /// copied into the folder, removed ones deleted from it; each change is published
    /// (IoddAddedEvent, IoddsAddedEvent, IoddRemovedEvent, IoddsForVendorRemovedEvent), and the end
    /// of the indexing as IoddsLoadedEvent.
    /// </summary>
    public class IoddManager : IIoddManager, IStartableComponent
    {
        /// <summary>
        /// Subfolder of the configured data path that holds every installed IODD file.
        /// </summary>
        private const string IoddFolderName = "Iodd";

        private static readonly ILogger Logger = Logger<IoddManager>.Create();

        private readonly IIoddImporter _ioddImporter;
        private readonly IEventAggregator _eventAggregator;
        private readonly INotificationService _notificationService;
        private readonly string _ioddFolder;
        /// <summary>
        /// With the default Lazy mode the factory runs once even when several threads ask at the
        /// same time, and the others block until it ends. If it throws, the exception is cached and
        /// every later Value access rethrows it. The factory also creates the folder when it is
        /// missing.
        /// </summary>
        private readonly Lazy<InstalledIodds> _installedIodds;
        /// <summary>
        /// Guards the vendor and superseded dictionaries. Import calls FindIodd while already
        /// holding it, which works because a C# lock can be re-entered by the same thread.
        /// </summary>
        private readonly object _lock = new();

        /// <summary>
        /// Both the aggregator and the notification service may be null. Every use is
        /// null-conditional, so without them nothing is published or shown.
        /// </summary>
        public IoddManager(IIoddImporter ioddImporter, IPathConfiguration pathConfiguration, IEventAggregator eventAggregator = null,
            INotificationService notificationService = null)
        {
            _ioddImporter = ioddImporter;
            _eventAggregator = eventAggregator;
            _notificationService = notificationService;
            _ioddFolder = Path.Combine(pathConfiguration.DataPath, IoddFolderName);
            _installedIodds = new Lazy<InstalledIodds>(() => ioddImporter.ImportAllIodds(Directory.CreateDirectory(_ioddFolder).FullName));
        }

        /// <summary>
        /// True only once the index has been built successfully; false while indexing still runs or
        /// after it failed.
        /// </summary>
        public bool HasLoaded => _installedIodds.IsValueCreated;

        /// <summary>
        /// Each access forces the index, so the first caller blocks until the importer has read the
        /// whole folder.
        /// </summary>
        private Dictionary<int, IoddVendorIndex> Vendors => _installedIodds.Value.Vendors;

        /// <summary>
        /// Indexes the installed IODDs in the background.
        /// </summary>
        public Task Start()
        {
            // Not awaited: Start completes at once while indexing continues. A failure is only
            // logged, and then no IoddsLoadedEvent is published.
            Task.Run(() =>
            {
                try
                {
                    _ = _installedIodds.Value;
                    _eventAggregator?.PublishOnUIThreadAsync(new IoddsLoadedEvent());
                }
                catch (Exception e)
                {
                    Logger.Error(e, "The installed IODDs could not be indexed.");
                }
            });
            return Task.CompletedTask;
        }

        public Iodd FindIodd(int vendorId, int deviceId)
        {
            lock (_lock)
            {
                // Finds only the indexed newest file of a device, never a superseded one.
                return Vendors.TryGetValue(vendorId, out var vendor)
                       && vendor.Devices.TryGetValue(deviceId, out var device)
                    ? device.Iodd
                    : null;
            }
        }

        public Iodd FindIoddByProductId(int vendorId, string productId)
        {
            lock (_lock)
            {
                // Scans that vendor's devices and returns the first IODD with a variant whose
                // product id is equal (ordinal, case-sensitive). When several devices match,
                // dictionary order decides.
                return Vendors.TryGetValue(vendorId, out var vendor)
                    ? vendor.Devices.Values.Select(device => device.Iodd)
                        .FirstOrDefault(iodd => iodd.DeviceVariants.Any(variant => variant.ProductId == productId))
                    : null;
            }
        }

        public Dictionary<int, IoddVendorIndex> GetIoddsByVendor()
        {
            lock (_lock)
            {
                // Copies only the outer dictionary. The vendor indexes are shared, so later device
                // changes of a known vendor show in the copy, but added or removed vendors do not.
                return new Dictionary<int, IoddVendorIndex>(Vendors);
            }
        }

        public IEnumerable<IoddInfo> LoadIoddInfosFromFolder(string path)
        {
            return _ioddImporter.LoadIoddInfosFromFolder(path);
        }

        public IoddImportResult ImportIodd(string filePath, bool append, bool notify)
        {
            // With append false the file is installed and indexed but no event is published.
            // Otherwise the replaced IODD is announced as removed before the new one as added.
            var result = Import(filePath, notify, out var replaced);
            if (append && result.ImportedIodd != null)
            {
                if (replaced != null)
                {
                    _eventAggregator?.PublishOnUIThreadAsync(new IoddRemovedEvent(replaced));
                }

                _eventAggregator?.PublishOnUIThreadAsync(new IoddAddedEvent(result.ImportedIodd));
            }

            return result;
        }

        public IoddFileImportResult ImportIodds(IEnumerable<string> fileNames)
        {
            var result = new IoddFileImportResult();
            var imported = new List<Iodd>();
            var replacedIodds = new List<Iodd>();
            // An exception for one file is logged and counted as a failure, and the loop goes on.
            // Notify is false, so no per-file notification appears.
            foreach (var fileName in fileNames)
            {
                try
                {
                    var importResult = Import(fileName, false, out var replaced);
                    if (importResult.ImportedIodd != null)
                    {
                        imported.Add(importResult.ImportedIodd);
                        // Example: three files, one for a new device, one newer release of an
                        // installed device, one of the same release, give two imported, one
                        // replaced and a RejectedCount of one.
                        replacedIodds.AddIfNotNull(replaced);
                    }
                    else if (importResult.Result == IoddImportResult.ImportResultEnum.AlreadyImportedIodd)
                    {
                        result.RejectedCount++;
                    }
                    else
                    {
                        result.ImportFailedFiles.Add(fileName);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"The IODD {fileName} could not be imported.");
                    result.ImportFailedFiles.Add(fileName);
                }
            }

            // Events are published once after the loop, removals before additions.
            result.ReplacedCount = replacedIodds.Count;
            if (replacedIodds.Count > 0)
            {
                _eventAggregator?.PublishOnUIThreadAsync(new IoddsRemovedEvent(replacedIodds));
            }

            if (imported.Count > 0)
            {
                _eventAggregator?.PublishOnUIThreadAsync(new IoddsAddedEvent(imported));
            }

            return result;
        }

        public void RemoveIodd(Iodd iodd, bool notify)
        {
            lock (_lock)
            {
                // The file is deleted even when this IODD is not the indexed one. The index entry
                // is dropped only when it holds this very object (reference equality).
                DeleteFile(iodd);
                if (Vendors.TryGetValue(iodd.VendorId, out var vendor)
                    && vendor.Devices.TryGetValue(iodd.DeviceId, out var device) && device.Iodd == iodd)
                {
                    vendor.Devices.Remove(iodd.DeviceId);
                    // An emptied vendor is dropped so the index keeps no vendor without devices.
                    if (vendor.Devices.Count == 0)
                    {
                        Vendors.Remove(iodd.VendorId);
                    }
                }
            }

            if (notify)
            {
                _notificationService?.NotifyInfo("IODD removed", iodd.PhysicalFileName);
            }

            // Published whether or not the index changed.
            _eventAggregator?.PublishOnUIThreadAsync(new IoddRemovedEvent(iodd));
        }

        public void RemoveIoddsForVendor(int vendorId)
        {
            lock (_lock)
            {
                if (Vendors.TryGetValue(vendorId, out var vendor))
                {
                    foreach (var device in vendor.Devices.Values)
                    {
                        DeleteFile(device.Iodd);
                    }

                    Vendors.Remove(vendorId);
                }

                // The vendor's superseded older files are deleted too.
                if (_installedIodds.Value.SupersededIodds.TryGetValue(vendorId, out var superseded))
                {
                    foreach (var device in superseded)
                    {
                        DeleteFile(device.Iodd);
                    }

                    _installedIodds.Value.SupersededIodds.Remove(vendorId);
                }
            }

            // Published even when the vendor had nothing installed.
            _eventAggregator?.PublishOnUIThreadAsync(new IoddsForVendorRemovedEvent(vendorId));
        }

        /// <summary>
        /// Copies the file into the IODD folder and indexes it, unless it is no IODD or the same or a
        /// newer release of the device is installed; an older release it replaces is deleted.
        /// </summary>
        private IoddImportResult Import(string filePath, bool notify, out Iodd replaced)
        {
            // Set only when an installed older release gives way to the imported one.
            replaced = null;
            // Parsed outside the lock so lookups are not blocked while the file loads.
            var iodd = _ioddImporter.LoadIodd(filePath);
            if (iodd == null)
            {
                if (notify)
                {
                    _notificationService?.NotifyError(IoddImporter.FailedIoddLoadMessage, $"Failed to import IODD from file {filePath}.");
                }

                return new EmptyIoddResult();
            }

            lock (_lock)
            {
                var installed = FindIodd(iodd.VendorId, iodd.DeviceId);
                // An equal release date counts as already installed; only a strictly newer date
                // replaces the installed IODD.
                if (installed != null && installed.ReleaseDate >= iodd.ReleaseDate)
                {
                    if (notify)
                    {
                        _notificationService?.NotifyWarning(IoddImporter.FailedIoddLoadMessage, IoddImporter.LatestIoddInstalledMessage);
                    }

                    return new IoddImportResult(null, IoddImportResult.ImportResultEnum.AlreadyImportedIodd);
                }

                // The folder is created again if it was deleted since indexing.
                var imported = _ioddImporter.ImportIodd(filePath, Directory.CreateDirectory(_ioddFolder).FullName, null);
                if (imported == null)
                {
                    return new EmptyIoddResult();
                }

                // Replaced is reported even when its file was kept, so callers still publish its
                // removal.
                if (installed != null)
                {
                    // A newer file copied over the installed one has its path and stays.
                    if (!string.Equals(installed.FullName, imported.FullName, StringComparison.OrdinalIgnoreCase))
                    {
                        DeleteFile(installed);
                    }
                    replaced = installed;
                }

                if (!Vendors.TryGetValue(imported.VendorId, out var vendor))
                {
                    // The vendor name comes from the first IODD that creates the vendor entry.
                    vendor = new IoddVendorIndex { VendorName = imported.VendorName };
                    Vendors.Add(imported.VendorId, vendor);
                }

                // Overwrites the device's entry, so the index keeps one IODD per device.
                vendor.Devices[imported.DeviceId] = new IoddIndexInfo(imported);
                return new IoddImportResult(imported, null);
            }
        }

        /// <summary>
        /// Accepts null and a file that no longer exists without error.
        /// </summary>
        private static void DeleteFile(Iodd iodd)
        {
            if (iodd != null && File.Exists(iodd.FullName))
            {
                File.Delete(iodd.FullName);
            }
        }
    }
}
