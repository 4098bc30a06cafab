/*
 * Checks installing IODD files with IoddImporter and IoddManager inside a temporary folder that
 * Dispose deletes. The test class subscribes itself to the event aggregator and collects each
 * notification the importer publishes through NotificationService, so a test can check the message
 * given when an import is refused. SourceFile copies the shared test file into a named subfolder
 * with its release date replaced and writes an icon beside it. This yields releases of one device
 * that differ only in date and folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader;
using Ralrarex.Common.Notifications;
using Xunit;

namespace Ralrarex.Tests.Import
{
    public class IoddImporterTests : IHandle<NewNotificationMessage>, IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own unique folder, and
        /// Dispose removes it with everything in it.
        /// </summary>
        private readonly string _root = Directory.CreateTempSubdirectory("iodd-import").FullName;
        private readonly List<INotification> _notifications = new List<INotification>();

        private static string TestFile([CallerFilePath] string source = "")
            => Path.Combine(Path.GetDirectoryName(source)!, "TestDevice-IODD1.1.xml");

        public Task HandleAsync(NewNotificationMessage message, CancellationToken cancellationToken)
        {
            _notifications.Add(message.Notification);
            return Task.CompletedTask;
        }

        public void Dispose() => Directory.Delete(_root, true);

        private string SourceFile(string folder, string releaseDate)
        {
            var path = Path.Combine(Directory.CreateDirectory(Path.Combine(_root, "source", folder)).FullName, "TestDevice-IODD1.1.xml");
            // The release date in the shared file's text is replaced, giving a new release of the
            // same vendor and device ids.
            File.WriteAllText(path, File.ReadAllText(TestFile()).Replace("2024-03-15", releaseDate));
            // The icon beside the file lets the test check that neighbouring files are copied
            // along with it.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(path)!, "td-icon.png"), "icon");
            return path;
        }

        [Fact]
        public void ImportsIoddFilesIntoTheInstalledIndex()
        {
            var eventAggregator = new EventAggregator();
            // Subscribing on the publishing thread lets the handler record notifications during
            // ImportIodd, without a UI dispatcher.
            eventAggregator.SubscribeOnPublishedThread(this);
            var importer = new IoddImporter(new IoddLoader(), new NotificationService(eventAggregator), null);
            var installed = Directory.CreateDirectory(Path.Combine(_root, "installed")).FullName;

            // The file and the files beside it are copied into a folder of the same name.
            var iodd = importer.ImportIodd(SourceFile("Old", "2024-03-15"), installed);
            Assert.Equal(Path.Combine(installed, "Old", "TestDevice-IODD1.1.xml"), iodd.FilePath);
            Assert.True(File.Exists(Path.Combine(installed, "Old", "td-icon.png")));
            importer.ImportIodd(SourceFile("New", "2025-01-01"), installed);

            // The newest release of a device is indexed, the older one is listed as superseded.
            var index = importer.ImportAllIodds(installed);
            // 888 and 70001 are the vendor and device ids in the test file.
            var vendor = index.Vendors[888];
            Assert.Equal("Test Vendor", vendor.VendorName);
            var device = vendor.Devices[70001].Iodd;
            Assert.Equal(new DateTime(2025, 1, 1), device.ReleaseDate);
            Assert.Equal(new DateTime(2024, 3, 15), Assert.Single(index.SupersededIodds[888]).Iodd.ReleaseDate);
            // A standard variable reference takes its item from the standard definitions.
            var vendorName = device.Variables.Get("V_VendorName");
            Assert.Equal(("Vendor Name", 16), (vendorName.Name, vendorName.Index));

            // An equal release is not imported again, and the user is told why.
            Assert.Null(importer.ImportIodd(SourceFile("Again", "2025-01-01"), installed, index.Vendors));
            // Single also requires that the two earlier imports published no notification at all.
            Assert.Equal(IoddImporter.LatestIoddInstalledMessage, Assert.Single(_notifications).Details);
        }

        /// <summary>
        /// Every path points at one root, so all the data the manager writes stays inside the
        /// temporary folder.
        /// </summary>
        private class Paths(string root) : IPathConfiguration
        {
            public string DataPath => root;
            public string LogPath => root;
            public string TempPath => root;
            public string UserDataPath => root;
            public string AssetsPath => root;
            public string DbcPath => root;
            public string SpnPath => root;
        }

        [Fact]
        public void A_newer_release_from_a_folder_and_file_of_the_installed_names_replaces_the_installed_file()
        {
            var manager = new IoddManager(new IoddImporter(new IoddLoader(), new NotificationService(new EventAggregator()), null), new Paths(Path.Combine(_root, "data")));
            manager.ImportIodd(SourceFile("Dev", "2024-03-15"), false, false);

            // The source folder and file name match the installed ones, so this import targets the
            // file already installed.
            var result = manager.ImportIodd(SourceFile("Dev", "2025-01-01"), false, false);

            Assert.Equal(new DateTime(2025, 1, 1), result.ImportedIodd.ReleaseDate);
            // Finding the file by vendor and device id and reading the new date from it shows that
            // the file on disk was replaced, not only the index.
            Assert.Contains("2025-01-01", File.ReadAllText(manager.FindIodd(888, 70001).FilePath));
        }
    }
}
