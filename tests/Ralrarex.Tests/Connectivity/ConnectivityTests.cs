using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Autofac.Core.Activators.Reflection;
using JsonIoLinkMaster.StandIn;
using Newtonsoft.Json.Linq;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository.Migrations;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.IoddTable;
using Ralrarex.Plugins.AddOns.Connectivity.Groups;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.Connectivity
{
    /// <summary>
    /// The connectivity add-on as the start's container joins it: the connection pages' groups, the
    /// connection history and the dashboards' storage, on the IO-Link master stand-in. The pages,
    /// documents and tiles are WPF objects: the groups and services are taken from the container
    /// as the pages would be given them.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class ConnectivityTests : IDisposable
    {
        private readonly IContainer _container = StartTests.BuildContainer();

        public void Dispose() => _container.Dispose();

        /// <summary>
        /// The connection pages' groups (device creation, automatic connection) take the core
        /// services, whose resource manager is a WPF object: what they call, the device search
        /// handler, is taken from the container.
        /// </summary>
        [Fact]
        public async Task AMasterConnectedThroughItsFactoryIsKeptInTheConnectionHistoryAndOneWhereNothingAnswersIsRefused()
        {
            using var standIn = new JsonIoLinkMasterStandIn(AuthenticationSchemes.Digest, "admin", "secret") { VendorId = 362 };
            var belden = _container.Resolve<IDeviceFactory[]>().Single(f => f.Description.DisplayName == "Belden LionX IO-Link Master");
            var manager = _container.Resolve<IDeviceManager>();
            var search = _container.Resolve<IDeviceSearchHandler>();

            await search.ConnectDevice(belden, new IpAddressAndPortConnectionParameters { IpAddress = "127.0.0.1", Port = standIn.Port });

            var master = manager.Workstation.SubDevices.OfType<IConnectable>().Single();
            // The master info group offers the user authentication the master's API brings.
            Assert.Contains(((IIoLinkMaster)master).Extensions, e => e is IAuthenticationBehavior);
            await manager.Disconnect(master);
            using var nextRun = StartTests.BuildContainer();
            var item = nextRun.Resolve<IConnectionHistoryService>().GetHistoryItem(master.Identity.UniqueId);
            Assert.Equal(belden.GetType().FullName, item.DeviceFactoryName);
            Assert.Equal(standIn.Port, Assert.IsType<IpAddressAndPortConnectionParameters>(item.ConnectionParameters).Port);

            var nobody = new IpAddressAndPortConnectionParameters { IpAddress = "127.0.0.1", Port = FreePort() };
            await Assert.ThrowsAsync<InvalidOperationException>(() => search.ConnectDevice(belden, nobody));
            Assert.Empty(manager.Workstation.SubDevices);
            Assert.False(search.IsBusy);
        }

        /// <summary>
        /// Each connection page's add-devices group offers the start's factories of the page's kind
        /// (the manage page all). The group's device types hold WPF geometry (their dialog buttons'
        /// icons): the selector each group's registration hands in is applied to the factories as
        /// the group applies it.
        /// </summary>
        [Fact]
        public void EachConnectionPagesAddDevicesGroupOffersTheFactoriesOfItsKind()
        {
            var factories = _container.Resolve<IEnumerable<IDeviceFactory>>().ToList();
            var groups = _container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(IGroupContentViewModel)))
                .Select(r => r.Activator).OfType<ReflectionActivator>().Where(a => a.LimitType == typeof(DeviceCreationGroupViewModel))
                .Select(a => StartTests.HandedIn(a).ToDictionary(p => p.Name, p => p.Value)).ToList();
            string[] Offered(Type page) => factories.Where((Func<IDeviceFactory, bool>)groups.Single(g => (Type)g["associatedPageType"] == page)["selectorFunc"])
                .Select(f => f.Description.DisplayName).Order().ToArray();

            Assert.Equal(factories.Select(f => f.Description.DisplayName).Order(), Offered(typeof(ManageConnectionsPage)));
            Assert.Equal(new[] { "AL13xx IO-Link Master", "Belden LionX IO-Link Master", "CM50I IO-Link Master", "IO-Link Master", "IO-Link Master (8-Port)", "USB IO-Link Master", "USB-C IO-Link Master" },
                Offered(typeof(IoLinkConnectionPage)));
            Assert.Equal(new[] { "Ixxat VCI4 CAN", "USB-C CAN Adapter" }, Offered(typeof(CanConnectionPage)));
            Assert.Equal(new[] { "FlexTop USB interface" }, Offered(typeof(FlexConnectionPage)));
            Assert.Equal(new[] { "HeavyDuty Encoder" }, Offered(typeof(DirectConnectionPage)));
        }

        [Fact]
        public void ADashboardConfigurationIsStoredAndReadAgainAndOneOfTheOlderLayoutIsMigrated()
        {
            var configuration = _container.Resolve<IConfigurationService>();
            var stored = new DashboardConfiguration { Uid = "{STORED}", CurrentDashboard = "Mine" };
            stored.Dashboards.Add(new DashboardData(typeof(object)) { Name = "Mine", ZoomFactor = 1.5 });
            configuration.SetConfig(stored, "IoLink_888_70001");

            var read = _container.Resolve<IConfigurationService>().GetConfig<DashboardConfiguration>("IoLink_888_70001");
            Assert.Equal(("{STORED}", "Mine", 1.5), (read.Uid, read.Dashboards.Single().Name, read.Dashboards.Single().ZoomFactor));

            // A file of the first layout (tiles in a flow, no grid): the migration gives a new,
            // empty configuration, which the repository fills with its default dashboard.
            var file = Directory.GetFiles(new DefaultPathConfiguration().DataPath, "*", SearchOption.AllDirectories)
                .Single(f => File.ReadAllText(f).Contains("{STORED}"));
            var older = new JObject
            {
                ["ConfigurationClassHashCode"] = new DashboardLayoutToGridMigration().SourceTypeHash,
                ["Configuration"] = JObject.FromObject(new DashboardConfigurationV1 { Uid = "{OLDER}", CurrentDashboard = "Flow", Dashboards = new[] { new DashboardDataV1 { Name = "Flow" } } }),
            };
            File.WriteAllText(file, older.ToString());

            var migrated = configuration.GetConfig<DashboardConfiguration>("IoLink_888_70001");
            Assert.Null(migrated.Uid);
            Assert.Empty(migrated.Dashboards);
            File.Delete(file);
            // The defaults the repository starts from: the program ships their folder, with none.
            Assert.Null(_container.Resolve<IDefaultDashboardProvider>().GetDefaultDashboards("IoLink_888_70001"));
        }

        /// <summary>
        /// The IODD table document before any sensor with an IODD is shown: its panels join it and
        /// compact mode is switched with no table to follow yet.
        /// </summary>
        [Fact]
        public void TheIoddTableTakesItsPanelsBeforeAnyTableIsBuilt()
        {
            var document = new IoddTableViewModel(null);
            var panel = new Panel();

            document.Attach((IDependOnSelectedDataItem)panel);
            document.Attach((IDependOnSelectedTab)panel);
            document.HandleCompactMode(true);

            Assert.Null(document.TabbedIoddViewModel);
        }

        private sealed class Panel : IDependOnSelectedDataItem, IDependOnSelectedTab
        {
            public void SetItem(IHaveDataItem entry) { }
            public void SetTab(ITabItem tab) { }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
