/*
 * Drives the IODD explorer add-on through the application's Autofac container. Each test instance
 * copies the test device's IODD into the data path's Iodd folder, builds a fresh container, and
 * makes its own temporary import folder, which Dispose deletes. The manager tests go through
 * IIoddManager for start-up indexing, import, duplicate detection, removal and a failed import.
 * The document tests resolve single components by their concrete type, attach groups to documents,
 * and read values back through the parameter tab's rows. Events published on the IEventAggregator
 * are caught by Listen, whose task completes with the first message of the requested type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Autofac.Core.Resolving;
using Caliburn.Micro;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Plugins.AddOns.IoddExplorer;
using Ralrarex.Plugins.AddOns.IoddExplorer.Docs;
using Ralrarex.Plugins.AddOns.IoddExplorer.Groups;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;
using Xunit;

namespace Ralrarex.Tests.AddOns
{
    /// <summary>
    /// The IODD explorer as the program's container joins it, on the IODD manager with the test
    /// device's IODD (Import/TestDevice-IODD1.1.xml, vendor 888, device 70001) installed. The item
    /// selector's entries are WPF objects: the documents and groups are handed the IODD and the
    /// document the page would hand them.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class IoddExplorerTests : IDisposable
    {
        /// <summary>
        /// Built per test instance in the constructor and disposed in Dispose.
        /// </summary>
        private readonly IContainer _container;
        /// <summary>
        /// Dispose never deletes the TestDevice copy written here, so it stays in the Iodd folder
        /// across tests. The xUnit collection attribute keeps tests that share this app data from
        /// running in parallel with each other.
        /// </summary>
        private readonly string _ioddFolder = Path.Combine(new DefaultPathConfiguration().DataPath, "Iodd");
        /// <summary>
        /// A unique folder per test instance (the GUID in "N" format has no dashes), outside the
        /// Iodd folder, so an import really copies the file into the installation. Dispose deletes
        /// it recursively.
        /// </summary>
        private readonly string _imports = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ralrarex-iodds-" + Guid.NewGuid().ToString("N"))).FullName;

        public IoddExplorerTests()
        {
            // The copy is in place before the container is built, so every component resolved from
            // the container finds it.
            var folder = Directory.CreateDirectory(Path.Combine(_ioddFolder, "TestDevice")).FullName;
            // Overwrite is true because an earlier test instance leaves the same file behind, and
            // File.Copy would otherwise throw.
            File.Copy(IoddFile(), Path.Combine(folder, "TestDevice-IODD1.1.xml"), true);
            _container = StartTests.BuildContainer();
        }

        public void Dispose()
        {
            _container.Dispose();
            // The recursive delete also removes the files that tests write there, such as the
            // exported parameter files.
            Directory.Delete(_imports, true);
        }

        /// <summary>
        /// The manager is resolved on every access. The start-up test reads HasLoaded through this
        /// property after calling Start through it, so it expects one shared manager.
        /// </summary>
        private IIoddManager Manager => _container.Resolve<IIoddManager>();

        [Fact]
        public async Task TheInstalledIoddsAreIndexedByVendorAtStart()
        {
            // The listener subscribes before Start, so an IoddsLoadedEvent published during
            // start-up is not missed.
            var loaded = Listen<IoddsLoadedEvent>();

            await ((IStartableComponent)Manager).Start();

            // WaitAsync makes a missing event throw a TimeoutException after 10 seconds instead of
            // hanging the run.
            await loaded.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.True(Manager.HasLoaded);
            // The outer lookup is keyed by vendor id, and each vendor's Devices by device id.
            var vendor = Manager.GetIoddsByVendor()[888];
            Assert.Equal("Test Vendor", vendor.VendorName);
            Assert.Equal("TD-100", vendor.Devices[70001].Iodd.DeviceVariants.Single().ProductId);
        }

        [Fact]
        public void AnImportedIoddIsInstalledAndPublishedAndARemovedOneDeleted()
        {
            // Rewriting the device id to 70002 makes this a new device beside the installed 70001
            // rather than a duplicate of it.
            var file = Import("New", File.ReadAllText(IoddFile()).Replace("deviceId=\"70001\"", "deviceId=\"70002\""));
            var added = Listen<IoddAddedEvent>();
            var removed = Listen<IoddRemovedEvent>();

            var result = Manager.ImportIodd(file, true, true);

            // Task.Result blocks with no timeout until the first IoddAddedEvent arrives.
            Assert.Equal(70002, added.Task.Result.Iodd.DeviceId);
            // The installed path mirrors the import name. Import("New", …) gives
            // New/New-IODD1.1.xml, which lands as Iodd/New/New-IODD1.1.xml.
            var installed = Path.Combine(_ioddFolder, "New", "New-IODD1.1.xml");
            Assert.Equal(installed, Manager.FindIodd(888, 70002).FilePath);
            // Importing the same file a second time, with the last flag false, reports
            // AlreadyImportedIodd instead of installing it again.
            Assert.Equal(IoddImportResult.ImportResultEnum.AlreadyImportedIodd, Manager.ImportIodd(file, true, false).Result);

            Manager.RemoveIodd(result.ImportedIodd, true);

            // Assert.Same checks that the removed event carries the very instance the import
            // returned, not an equal copy.
            Assert.Same(result.ImportedIodd, removed.Task.Result.Iodd);
            Assert.Null(Manager.FindIodd(888, 70002));
            Assert.False(File.Exists(installed));
        }

        [Fact]
        public void AFileThatIsNoIoddIsNotInstalledAndTheUserIsTold()
        {
            // The content is not XML at all, so the load fails before anything is installed.
            var file = Import("Broken", "this is no IODD");
            var history = _container.Resolve<INotificationHistory>();

            var result = Manager.ImportIodd(file, true, true);

            Assert.Null(result.ImportedIodd);
            // Result is null as well, so a failed load yields no result enum value at all.
            Assert.Null(result.Result);
            // The user hears of the failure only through the notification history, which holds the
            // importer's message text.
            Assert.Contains(history.Items, n => n.Text == IoddImporter.FailedIoddLoadMessage);
            // No folder named after the import exists under the Iodd folder.
            Assert.False(Directory.Exists(Path.Combine(_ioddFolder, "Broken")));
        }

        [Fact]
        public void AnIoddsInfoDocumentShowsItsMenusAndTheVariableInfoOfTheSelectedRow()
        {
            var document = Document<IoddInfoDocViewModel>();
            var variableInfo = Component<IoddVariableInfoGroupViewModel, IGroupContentViewModel>();
            // The association check is made before attaching, with no page item (null) and the
            // document.
            Assert.True(variableInfo.IsGroupAssociatedWith(null, document));
            ((IGroupAware<IDependOnSelectedDataItem>)document).Attach(variableInfo);

            // Setting Iodd fills TabbedIoddViewModel, which the lines below read.
            document.Iodd = Manager.FindIodd(888, 70001);

            var table = document.TabbedIoddViewModel;
            // Tabs whose names start with "PD" are filtered out before the first three are taken,
            // so process-data tabs may sit anywhere among them.
            Assert.Equal(new[] { "Identification", "Parameter", "Observation" },
                table.TabBarViewModel.Tabs.Select(t => t.TabItem.DisplayName).Where(n => !n.StartsWith("PD")).Take(3));
            var parameters = Menu(table, "Parameter");
            // The parameter menu becomes the table's selected menu before a row is picked, the
            // same order a user's clicks give.
            table.SelectedMenu = (IDeviceTableTabViewModel)parameters;
            parameters.SelectedItem = Row(parameters, "Setpoint");
            // The variable info group follows the selected row: "64" is the Setpoint row's index
            // in the IODD.
            Assert.Equal("64", variableInfo.InfoViewModel.Index);
        }

        [Fact]
        public async Task AParameterFileIsSavedLoadedIntoThePreviewAndKeptInTheHistory()
        {
            var preview = Document<IoddParameterPreviewDocViewModel>();
            preview.Iodd = Manager.FindIodd(888, 70001);
            var parameterFile = Component<ParameterFileViewModel, IGroupContentViewModel>();
            // As the page joins its groups to the document.
            Assert.True(parameterFile.IsGroupAssociatedWith(null, preview));
            preview.Attach(parameterFile);
            // The group is activated after it is attached to the preview.
            await ((IActivate)parameterFile).ActivateAsync(CancellationToken.None);
            var history = _container.Resolve<IParameterConfigHistory>();
            // The history is keyed by vendor and device ids as strings.
            history.LoadHistory("888", "70001");
            // The value 750 differs from the 600 set after the export, so the final check proves
            // the load wrote the file's value back.
            Value(preview, "Setpoint").DisplayedValue = "750";

            // Save as: the table's values are exported, and the file is loaded through the history.
            var file = Path.Combine(_imports, "setpoint.parameter");
            // The export key "888_70001" joins the same vendor and device ids that the history was
            // loaded with.
            new ParameterExportHelper(_container.Resolve<IConfigurationService>(), preview.TabbedIoddViewModel.TabBarViewModel).Export(file, "888_70001");
            Value(preview, "Setpoint").DisplayedValue = "600";
            // Loading through the history both applies the file to the preview table and records
            // the file in the history.
            history.LoadFile(file);

            Assert.Equal("750", Value(preview, "Setpoint").DisplayedValue);
            Assert.Equal(file, history.Items.Single().FilePath);
            Assert.Equal("setpoint.parameter", parameterFile.FileName);
            // The stored configuration is keyed by the vendor id "888" and holds the same single
            // path.
            Assert.Equal(file, _container.Resolve<IConfigurationService>().GetConfig<Ralrarex.Visuals.Utils.UsedParameterFileHistoryConfiguration>()["888"].Single().FilePath);

            // Switching the history to device 70002 makes the same file incompatible, so loading
            // it throws DeviceCompatibilityException.
            history.LoadHistory("888", "70002");
            Assert.Throws<DeviceCompatibilityException>(() => history.LoadFile(file));
        }

        [Fact]
        public void ReloadingTheHistoryKeepsTheSelectedFileThatLeftTheStoredHistory()
        {
            var configuration = _container.Resolve<IConfigurationService>();
            // This history is built directly on the container's configuration service, so the
            // stored configuration it edits is the one read back below.
            var history = new ParameterConfigHistory(configuration);
            var file = Path.Combine(_imports, "kept.parameter");
            File.WriteAllText(file, string.Empty);
            history.LoadHistory("888", "70001");
            history.AddToHistoryAndSelectItem(file);

            // The stored history loses the file, as a delete from another window does.
            var stored = configuration.GetConfig<Ralrarex.Visuals.Utils.UsedParameterFileHistoryConfiguration>();
            stored["888"].RemoveAll(x => x.FilePath == file);
            // The changed list is written back before the reload, so LoadHistory sees the file
            // gone from storage.
            configuration.SetConfig(stored);
            history.LoadHistory("888", "70001");

            // After the reload the selection still holds the file, and the file is listed first.
            Assert.Equal(file, history.SelectedFile.FilePath);
            Assert.Equal(file, history.Items.First().FilePath);
        }

        /// <summary>
        /// The document as the container builds it, with no process data viewer: its tabs draw with
        /// WPF brushes (the program's documents have one).
        /// </summary>
        private T Document<T>() where T : IDocViewModel
        {
            // TypedParameter supplies null for any constructor parameter of that interface type,
            // so the container does not build the registered generator.
            return Component<T, IDocViewModel>(new TypedParameter(typeof(Ralrarex.Visuals.Utils.ProcessDataViewer.IProcessDataItemGenerator), null));
        }

        /// <summary>
        /// The one component of the type among those registered as the service (the others, WPF
        /// objects among them, are not built).
        /// </summary>
        private T Component<T, TService>(params Parameter[] parameters)
        {
            var service = new TypedService(typeof(TService));
            // Single throws unless exactly one registration of the service has T as its
            // activator's limit type.
            var registration = _container.ComponentRegistry.ServiceRegistrationsFor(service).Single(r => r.Registration.Activator.LimitType == typeof(T));
            // ResolveComponent builds only that registration and passes the parameters on to it.
            // Resolving the service itself would build another registration or all of them.
            return (T)_container.ResolveComponent(new ResolveRequest(service, registration, parameters));
        }

        private static ICompositeItemViewModel Menu(Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.TabbedIoddViewModel table, string name)
        {
            // The cast assumes the named tab's item is a composite menu. Single throws if the name
            // matches no tab or several.
            return (ICompositeItemViewModel)table.TabBarViewModel.Tabs.Single(t => t.TabItem.DisplayName == name).TabItem;
        }

        private static ParameterViewModel Row(ICompositeItemViewModel menu, string name)
        {
            // Only visible children are searched, so a hidden row is not found.
            return menu.VisibleChildren.OfType<ParameterViewModel>().Single(p => p.Name == name);
        }

        private static Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.ValueViewModel Value(IoddDocBaseViewModel document, string name)
        {
            // Value reaches the editor by chaining Menu and Row: the "Parameter" tab, then the
            // named row, then its ValueEditor.
            return Row(Menu(document.TabbedIoddViewModel, "Parameter"), name).ValueEditor;
        }

        private string Import(string name, string content)
        {
            // Import("New", …) writes _imports/New/New-IODD1.1.xml, the same
            // folder/name-IODD1.1.xml layout the manager uses when installing.
            var folder = Directory.CreateDirectory(Path.Combine(_imports, name)).FullName;
            var file = Path.Combine(folder, name + "-IODD1.1.xml");
            File.WriteAllText(file, content);
            return file;
        }

        // The aggregator holds its handlers weakly: the test keeps them until it ends.
        private readonly List<object> _listeners = new();

        private TaskCompletionSource<T> Listen<T>()
        {
            var listener = new Listener<T>();
            _listeners.Add(listener);
            // Handlers subscribed on the published thread run on whichever thread publishes the
            // event.
            _container.Resolve<IEventAggregator>().SubscribeOnPublishedThread(listener);
            // TrySetResult ignores later messages, so the returned task holds the first message
            // only.
            return listener.Received;
        }

        private static string IoddFile([CallerFilePath] string source = "")
            => Path.Combine(Path.GetDirectoryName(source)!, "..", "Import", "TestDevice-IODD1.1.xml");

        private sealed class Listener<T> : IHandle<T>
        {
            /// <summary>
            /// RunContinuationsAsynchronously keeps awaiting test code from running inline on the
            /// publisher's thread inside HandleAsync.
            /// </summary>
            public TaskCompletionSource<T> Received { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

            public Task HandleAsync(T message, CancellationToken cancellationToken)
            {
                Received.TrySetResult(message);
                return Task.CompletedTask;
            }
        }
    }
}
