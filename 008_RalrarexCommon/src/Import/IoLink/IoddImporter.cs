/*
 * Loads IO-Link device description files (IODDs) from an import folder and indexes them by vendor
 * id and device id, keeping the newest release per device and listing the superseded ones
 * separately. Files are found in two layouts: XML files with "IODD" in the name inside the import
 * path's immediate subfolders, and zip archives directly in the import path. Each file is parsed
 * by the injected loader into an IoddInfo and then built into an Iodd. ImportIodd copies a single
 * new file into that same layout, so a later ImportAllIodds finds it. Parse failures inside
 * CreateSourceInfo are logged and yield null, and a failed folder scan becomes a warning
 * notification.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Import.IoLink.Loader;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Common.Import.IoLink
{
    public class IoddImporter : IIoddImporter
    {
        /// <summary>
        /// Title shared by all three notifications this class raises, both errors and warnings.
        /// </summary>
        public const string FailedIoddLoadMessage = "Failed to load IODD(s)";
        public const string LatestIoddInstalledMessage = "Latest IODD is already installed.";

        private static readonly ILogger Logger = Logger<IoddImporter>.Create();
        private readonly IIoddLoader _ioddLoader;
        private readonly INotificationService _notificationService;
        private readonly IIoddStandardUnits _standardUnits;
        /// <summary>
        /// Created once per importer and passed to every Iodd it builds, so all of them share this
        /// one standard values object.
        /// </summary>
        private readonly IoddStandardValues _standardValues;

        public IoddImporter(IIoddLoader ioddLoader, INotificationService notificationService, IIoddStandardUnits ioddStandardUnits)
        {
            _ioddLoader = ioddLoader;
            _notificationService = notificationService;
            _standardUnits = ioddStandardUnits;
            _standardValues = new IoddStandardValues();
        }

        /// <summary>
        /// Builds two indexes from one scan. The first maps vendor id to an IoddVendorIndex whose
        /// Devices map holds the newest IODD per device id. The second maps vendor id to a list of
        /// the older duplicates. Example: vendor 5, device 9 arrives as release A and then as a
        /// later release B; B replaces A in Devices and A goes into vendor 5's list. If B arrives
        /// first, A goes straight into the list. installedDeviceCount counts distinct device ids,
        /// not files.
        /// </summary>
        public InstalledIodds ImportAllIodds(string importPath)
        {
            var installedDeviceCount = 0;
            var installedVendorCount = 0;
            var vendorDeviceIoddDictionary = new Dictionary<int, IoddVendorIndex>();
            var vendorIoddDictionary = new Dictionary<int, IList<IoddIndexInfo>>();

            Logger.Info("Start loading IODDs.");

            foreach (var ioddInfo in LoadIoddInfosFromFolder(importPath))
            {
                var newIodd = Iodd.CreateInstance(
                    ioddInfo,
                    _standardValues,
                    _standardUnits,
                    _ioddLoader);

                if (!vendorDeviceIoddDictionary.TryGetValue(newIodd.VendorId, out var indexedVendorInfo))
                {
                    indexedVendorInfo = new IoddVendorIndex();
                    vendorDeviceIoddDictionary.Add(newIodd.VendorId, indexedVendorInfo);

                    ++installedVendorCount;
                }

                // A repeat of a known vendor/device pair. The vendor's duplicate list is created
                // here on first need, so vendors with no duplicates have no entry in
                // vendorIoddDictionary.
                if (indexedVendorInfo.Devices.TryGetValue(newIodd.DeviceId, out var indexedDeviceInfo))
                {
                    if (!vendorIoddDictionary.TryGetValue(newIodd.VendorId, out var ioddList))
                    {
                        ioddList = new List<IoddIndexInfo>();
                        vendorIoddDictionary.Add(newIodd.VendorId, ioddList);
                    }

                    // The comparison is strictly older, so on equal release dates the entry seen
                    // first stays indexed and the new one is listed as a duplicate. Scan order is
                    // all XML files, then all zip files.
                    if (indexedDeviceInfo.Iodd.ReleaseDate < newIodd.ReleaseDate)
                    {
                        // Remove followed by Add replaces the indexed entry, and the displaced
                        // IoddIndexInfo is kept in the duplicate list on the next line.
                        indexedVendorInfo.Devices.Remove(newIodd.DeviceId);
                        indexedVendorInfo.Devices.Add(newIodd.DeviceId, new IoddIndexInfo(newIodd));
                        ioddList.Add(indexedDeviceInfo);
                    }
                    else
                    {
                        ioddList.Add(new IoddIndexInfo(newIodd));
                    }
                }
                else
                {
                    indexedVendorInfo.Devices.Add(newIodd.DeviceId, new IoddIndexInfo(newIodd));
                    ++installedDeviceCount;
                }
            }

            // Names are set only after every device is indexed, because each vendor's name is
            // chosen by a majority across all of its devices.
            SetVendorNames(vendorDeviceIoddDictionary);
            Logger.Info($"Finish loading {installedDeviceCount} IODDs from {installedVendorCount} vendors.");

            return new InstalledIodds(vendorDeviceIoddDictionary, vendorIoddDictionary);
        }

        /// <summary>
        /// Loads one IODD file, XML or zip chosen by extension, and copies it into importPath,
        /// pointing the returned Iodd at the copy. The copy is skipped when an equal or newer
        /// release for the same vendor/device already sits in vendorDeviceIoddDictionary. Returns
        /// null after an error notification when the file can't be loaded, after a warning when it
        /// isn't newer, and with no notification when an XML path has no directory part. Passing no
        /// dictionary skips the version check.
        /// </summary>
        public Iodd ImportIodd(string fileName, string importPath,
            Dictionary<int, IoddVendorIndex> vendorDeviceIoddDictionary = null)
        {
            var importedIodd = LoadIoddFromFullPath(fileName);

            if (importedIodd == null)
            {
                _notificationService.NotifyError(
                    FailedIoddLoadMessage,
                    $"Failed to import IODD from file {fileName}.",
                    new DisplayOptions(DisplayDuration.For10Seconds));
                return null;
            }

            if (LatestIoddAlreadyExists(importedIodd, vendorDeviceIoddDictionary))
            {
                _notificationService.NotifyWarning(
                    FailedIoddLoadMessage,
                    LatestIoddInstalledMessage,
                    new DisplayOptions(DisplayDuration.For10Seconds));
                return null;
            }

            // An XML IODD is copied together with every other top-level file in its folder, into a
            // subfolder of importPath, which is where FindXmlFileNamesInFolder looks; subfolders
            // of the source are not copied.
            if (importedIodd.Type == IoddFileType.Xml)
            {
                var sourceFolderPath = Path.GetDirectoryName(importedIodd.FilePath);
                if (sourceFolderPath == null)
                {
                    return null;
                }

                var sourceFileName = Path.GetFileName(importedIodd.FilePath);
                // sourceRootPath is null or empty when the source folder has no parent, such as a
                // drive root, and the files then go directly into importPath.
                var sourceRootPath = Path.GetDirectoryName(sourceFolderPath);
                // Mirrors the source folder under the import path. A file in C:\a\dev lands in
                // importPath\dev. Only the last folder name is appended to the import path.
                var destinationFolderPath = string.IsNullOrEmpty(sourceRootPath)
                                                ? importPath
                                                : Path.Combine(importPath, Path.GetFileName(sourceFolderPath));
                if (!Directory.Exists(destinationFolderPath))
                {
                    Directory.CreateDirectory(destinationFolderPath);
                }

                var files = Directory.GetFiles(sourceFolderPath, "*.*", SearchOption.TopDirectoryOnly);
                foreach (string currentFileName in files)
                {
                    string destinationFileName = Path.GetFileName(currentFileName);
                    FileInfo info = new FileInfo(Path.Combine(destinationFolderPath, destinationFileName));
                    // Overwrite is true, so an existing file of the same name is replaced.
                    File.Copy(currentFileName, info.FullName, true);
                    // File.Copy carries over the source's attributes, so a read-only source gives
                    // a read-only copy; clearing the flag lets a later import overwrite it with
                    // File.Copy.
                    if (info.IsReadOnly)
                    {
                        info.IsReadOnly = false;
                    }
                }

                importedIodd.FilePath = Path.Combine(destinationFolderPath, sourceFileName);
            }
            else if (importedIodd.Type == IoddFileType.Zip)
            {

                // A zip is copied as a single file directly into importPath, where
                // FindZipFileNamesInFolder looks, replacing any zip of the same name.
                var sourceFilePath = importedIodd.ZipPath;
                var fileInfo = new FileInfo(Path.Combine(importPath, Path.GetFileName(importedIodd.ZipPath)));

                File.Copy(sourceFilePath, fileInfo.FullName, true);
                if (fileInfo.IsReadOnly)
                {
                    fileInfo.IsReadOnly = false;
                }

                importedIodd.ZipPath = fileInfo.FullName;
            }

            return importedIodd;
        }

        /// <summary>
        /// Scans XML first, then zip, and returns the results in that order. Both passes share one
        /// catch. If the XML pass throws, the zip pass is skipped and an empty list is returned. If
        /// the zip pass throws, the XML results already added are kept. Either way a warning
        /// notification is raised.
        /// </summary>
        public IEnumerable<IoddInfo> LoadIoddInfosFromFolder(string path)
        {
            var sourceInfos = new List<IoddInfo>();

            try
            {
                sourceInfos.AddRange(FindIoddsInFolder(path, IoddFileType.Xml));
                sourceInfos.AddRange(FindIoddsInFolder(path, IoddFileType.Zip));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Failed to load IODD(s) from {path}.");

                _notificationService.NotifyWarning(
                    FailedIoddLoadMessage,
                    $"IODDs could not be loaded from {path}",
                    new DisplayOptions(DisplayDuration.For10Seconds));
            }

            return sourceInfos;
        }

        /// <summary>
        /// Collects the full paths from both scans, and the set drops duplicates. Unlike
        /// LoadIoddInfosFromFolder there is no catch here, so a missing or unreadable folder throws
        /// to the caller.
        /// </summary>
        public HashSet<string> GetIoddFileNames(string path)
        {
            var fileNames = new HashSet<string>();
            FindXmlFileNamesInFolder(path).Apply(f => { fileNames.Add(f); });
            FindZipFileNamesInFolder(path).Apply(f => { fileNames.Add(f); });
            return fileNames;
        }

        /// <summary>
        /// Loads one file by full path, typed by its extension, with no copying and no version
        /// check.
        /// </summary>
        public Iodd LoadIodd(string filePath)
        {
            return LoadIoddFromFullPath(filePath);
        }

        /// <summary>
        /// True only when the vendor and device are already indexed and the indexed release date is
        /// the same or later. Example: an equal release date gives true, so importing the same
        /// release again is refused. A null dictionary gives false.
        /// </summary>
        private bool LatestIoddAlreadyExists(Iodd newIodd, Dictionary<int, IoddVendorIndex> vendorDeviceIoddDictionary)
        {
            if (vendorDeviceIoddDictionary != null
                && vendorDeviceIoddDictionary.TryGetValue(newIodd.VendorId, out var indexedVendorInfo)
                && indexedVendorInfo.Devices.TryGetValue(newIodd.DeviceId, out var indexedDeviceInfo)
                && indexedDeviceInfo.Iodd != null
                && indexedDeviceInfo.Iodd.ReleaseDate >= newIodd.ReleaseDate)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each vendor gets the name that occurs most often among the VendorName values of its
        /// indexed IODDs.
        /// </summary>
        private void SetVendorNames(Dictionary<int, IoddVendorIndex> vendorDeviceDictionary)
        {
            foreach (var vendorInfo in vendorDeviceDictionary.Values)
            {
                var orderedGroupItemsOrderedByCount = FindsVendorNameOrdered(vendorInfo.Devices.Values);
                vendorInfo.VendorName = orderedGroupItemsOrderedByCount.FirstOrDefault();
            }
        }

        /// <summary>
        /// An unknown file type gives an empty list. Files whose parse yields null are dropped, so
        /// the result can be shorter than the file list.
        /// </summary>
        private List<IoddInfo> FindIoddsInFolder(string path, IoddFileType fileType)
        {
            List<string> files;

            switch (fileType)
            {
                case IoddFileType.Zip:
                    files = FindZipFileNamesInFolder(path);
                    break;

                case IoddFileType.Xml:
                    files = FindXmlFileNamesInFolder(path);
                    break;

                default:
                    return new List<IoddInfo>();
            }

            var ioddInfos = new List<IoddInfo>();
            foreach (var fileName in files)
            {
                var ioddInfo = CreateSourceInfo(fileName, fileType);
                ioddInfos.AddIfNotNull(ioddInfo);
            }

            return ioddInfos;
        }

        /// <summary>
        /// Looks exactly one level down, at "*IODD*.xml" files inside each immediate subfolder of
        /// path; XML files directly in path, or in deeper folders, are not found.
        /// </summary>
        private List<string> FindXmlFileNamesInFolder(string path)
        {
            var fileNames = new List<string>();
            var folders = Directory.EnumerateDirectories(path, "*", SearchOption.TopDirectoryOnly);
            foreach (var folder in folders)
            {
                var files = Directory.EnumerateFiles(folder, "*IODD*.xml", SearchOption.TopDirectoryOnly);
                foreach (var file in files)
                {
                    fileNames.Add(file);
                }
            }

            return fileNames;
        }

        /// <summary>
        /// Finds only zip files directly in path; subfolders are not searched.
        /// </summary>
        private List<string> FindZipFileNamesInFolder(string path)
        {
            var fileNames = new List<string>();
            var files = Directory.EnumerateFiles(path, "*.zip", SearchOption.TopDirectoryOnly);
            foreach (var file in files)
            {
                fileNames.Add(file);
            }

            return fileNames;
        }

        /// <summary>
        /// Uses the same shared standard values, units and loader as the folder scan, so
        /// single-file loads build an Iodd the same way bulk loads do.
        /// </summary>
        private Iodd LoadIoddFromFullPath(string fileName)
        {
            return Iodd.CreateInstance(
                CreateSourceInfo(fileName),
                _standardValues,
                _standardUnits,
                _ioddLoader);
        }

        private IoddInfo CreateSourceInfo(string fileName)
        {
            var sourceType = GetSourceTypeFromFileName(fileName);
            return CreateSourceInfo(fileName, sourceType);
        }

        /// <summary>
        /// For a zip, opens the archive and tries its XML entries in order, returning the first one
        /// the loader parses. A failing entry is logged and the next one is tried. Example: entries
        /// readme.txt, a.xml that fails, then b.xml give b.xml's info. The loader gets the entry's
        /// full name and the zip's path. Archive-level failures are logged and yield null, and so
        /// does an unknown type.
        /// </summary>
        private IoddInfo CreateSourceInfo(string fileName, IoddFileType sourceType)
        {
            IoddInfo ioddInfo = null;

            if (sourceType == IoddFileType.Zip)
            {
                try
                {
                    using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    using (var zipArchive = new ZipArchive(fileStream, ZipArchiveMode.Read))
                    {
                        foreach (var zipEntry in zipArchive.Entries)
                        {
                            var entrySourceType = GetSourceTypeFromFileName(zipEntry.Name);
                            // Entries are typed by the same case-insensitive extension check, so
                            // ".XML" entries are tried too.
                            if (entrySourceType != IoddFileType.Xml)
                            {
                                continue;
                            }

                            using (var entryStream = zipEntry.Open())
                            {
                                try
                                {
                                    ioddInfo = _ioddLoader.CreateSourceInfo(
                                        entryStream,
                                        sourceType,
                                        zipEntry.FullName,
                                        fileName);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Warning($"Failed to load IODD from {fileName}: {ex.Message}");
                                }
                            }

                            if (ioddInfo != null)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (SystemException ex)
                {
                    Logger.Error(ex, $"Error loading zip-file {fileName}.");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"Error loading zip-file {fileName}.");
                }
            }
            else if (sourceType == IoddFileType.Xml)
            {
                try
                {
                    using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        ioddInfo = _ioddLoader.CreateSourceInfo(fileStream, sourceType, fileName);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warning($"Failed to load IODD from {fileName}: {ex.Message}");
                }
            }

            return ioddInfo;
        }

        /// <summary>
        /// Groups the names, counts each group and orders by count, highest first. GroupBy keeps
        /// first-appearance order and OrderByDescending is stable, so on a tie the name seen first
        /// wins. Example: X, Y, Y, X, Z gives X(2), Y(2), Z(1), so X is first. The query is
        /// evaluated only when the caller enumerates it.
        /// </summary>
        private static IEnumerable<string> FindsVendorNameOrdered(IEnumerable<IoddIndexInfo> ioddIndexInfos)
        {
            try
            {
                var vendorNames = ioddIndexInfos.Select(d => d.Iodd).Select(d => d.VendorName);
                var vendorNamesGroupedAndCounted = vendorNames
                                                   .GroupBy(s => s)
                                                   .Select(g => new { Name = g.Key, Count = g.Count() });
                var vendorNamesOrderedByCount = vendorNamesGroupedAndCounted
                                                .OrderByDescending(arg => arg.Count)
                                                .Select(g => g.Name);
                return vendorNamesOrderedByCount;
            }
            catch (Exception)
            {
                return new List<string> { "Vendor name not found" };
            }
        }

        /// <summary>
        /// Lower-cases the extension so ".XML" and ".Zip" match; a name with no extension, or any
        /// other extension, gives Unknown.
        /// </summary>
        private static IoddFileType GetSourceTypeFromFileName(string fileName)
        {
            var extension = Path.GetExtension(fileName).ToLower();
            switch (extension)
            {
                case ".xml":
                    return IoddFileType.Xml;
                case ".zip":
                    return IoddFileType.Zip;
                default:
                    return IoddFileType.Unknown;
            }
        }
    }
}
