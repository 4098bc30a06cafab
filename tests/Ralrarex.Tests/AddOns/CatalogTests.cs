using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Newtonsoft.Json.Linq;
using Ralrarex.Backend.StandIn;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.DefaultData;
using Ralrarex.Common.UserManagement;
using Ralrarex.Identity.StandIn;
using Ralrarex.Plugins.AddOns.Catalog.Docs;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Ui;
using Xunit;

namespace Ralrarex.Tests.AddOns
{
    /// <summary>
    /// The catalog add-on as the program's container joins it: the catalogs in the catalog folder
    /// (AddOns/catalog.json, a small one in the format the catalog manager reads), a product's page,
    /// an update from the backend stand-in and the data restore. The item selector's tree and the
    /// product tiles are WPF objects: the tests take the catalog they are built from.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public sealed class CatalogTests : IDisposable
    {
        // As the catalog's installer names it.
        private static readonly string CatalogPath = Path.Combine(PathConfiguration.AssetsFolder, @"Catalog\Products");

        /// <summary>
        /// A new folder for each test, since xUnit creates a new instance of the class for every
        /// test.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ralrarex-catalog-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly BackendStandIn _backend;
        private readonly IContainer _container;

        public CatalogTests()
        {
            (_backend, _container) = BackendJobsTests.StartWithBackend(_folder);
        }

        public void Dispose()
        {
            _container.Dispose();
            _backend.Dispose();
            Directory.Delete(_folder, true);
            // The catalog path lies outside the test folder, so it is deleted on its own;
            // otherwise the versions one test installs would be read by the next.
            if (Directory.Exists(CatalogPath))
            {
                Directory.Delete(CatalogPath, true);
            }
        }

        /// <summary>
        /// Resolved anew on each use: the tests subscribe through one access and start through
        /// another, so they pass only if the container hands out the same manager each time.
        /// </summary>
        private ICatalogManager Manager => _container.Resolve<ICatalogManager>();

        [Fact]
        public async Task TheNewestCatalogOfTheFolderIsReadAtStart()
        {
            // Two versions are installed; the manager is expected to read the higher one, 20240101
            // rather than 20230101.
            Install("20230101", Catalog());
            Install("20240101", Catalog());
            var changes = new List<CatalogChangedEventArgs>();
            Manager.InstalledCatalogChanged += (_, e) => changes.Add(e);

            await StartCatalog();

            Assert.Equal(20240101, Manager.Catalog.Version);
            var optical = Manager.Catalog.CatalogStructure.ProductGroups.Single().ProductGroups.Single();
            Assert.Equal("Optical", optical.Name);
            Assert.Equal("O1 light barrier", Manager.Catalog.CatalogStructure.GetProductInfos().Single().Name);
            Assert.Equal(Path.Combine(CatalogPath, "20240101", "optical.png"), Manager.Catalog.GetGroupImagePath(optical));
            // One change only, from no catalog to the first one read, so its old catalog is null.
            Assert.Null(changes.Single().OldCatalog);
        }

        [Fact]
        public async Task AProductsPageListsItsFeaturesAndItsTechnicalDataInEnglish()
        {
            Install("20240101", Catalog());
            await StartCatalog();
            var product = Manager.Catalog.CatalogStructure.GetProductInfos().Single();

            Assert.Equal(new[] { "IO-Link & switching", "0.1 ... 2 m" }, _container.Resolve<IFeatureBuilder>().Build(product));
            var group = product.GetTechnicalDataGroups().Single();
            // The view model is built from one group's key and entries, as a product page would
            // pass them.
            var technicalData = new TechnicalDataViewModel(product, group.Key, group.Value);
            Assert.Equal("Optics", technicalData.Name);
            Assert.Equal(new[] { "Sensing range", "Light source" }, technicalData.Entries.Keys);
            Assert.Equal(new[] { "Red light", "Pulsed" }, technicalData.Entries["Light source"]);
            Assert.Equal(("O1-100", "O1"), (product.GetArticleNumber(), product.GetFamily()));
        }

        [Fact]
        public async Task AnUpdateFromTheBackendInstallsTheNewerCatalogAndMarksItsNewProducts()
        {
            Install("20240101", Catalog());
            var update = Catalog();
            // The products of the first group's first subgroup, the Optical group checked in the
            // first test.
            var products = (JArray)update["ProductGroups"][0]["ProductGroups"][0]["ProductInfos"];
            // Id 102 is absent from the installed catalog, so it is the one product the update
            // adds.
            products.Add(new JObject { ["Id"] = 102, ["Name"] = "O2 light scanner", ["Path"] = "Sensors/Optical" });
            Publish("catalog_20250101.zip", update);
            await _container.Resolve<IUserManagement>().Login(LocalIdentityProvider.LocalClientId);
            // As the item selector's builder does when the installed catalog changes.
            var newProducts = _container.Resolve<INewCatalogProductsProvider>();
            // Subscribed before the start, so the provider sees both the start (old catalog null)
            // and the update (20240101 to 20250101).
            Manager.InstalledCatalogChanged += (_, e) => newProducts.CreateNewProducts(e.OldCatalog, e.NewCatalog);
            await StartCatalog();

            // The backend offers catalog_20250101.zip, whose version 20250101 is higher than the
            // installed 20240101, so it is installed.
            await _container.Resolve<ICatalogUpdater>().CheckForUpdate();

            Assert.Equal(20250101, Manager.Catalog.Version);
            Assert.Equal(2, Manager.Catalog.CatalogStructure.GetProductInfos().Count());
            Assert.Equal(new[] { 102 }, newProducts.NewProductIds);
            // At the next start the catalog read is the update, its new products still marked.
            var restarted = new NewCatalogProductsProvider(_container.Resolve<IConfigurationService>());
            restarted.CreateNewProducts(null, Manager.Catalog);
            Assert.Equal(new[] { 102 }, restarted.NewProductIds);
        }

        [Fact]
        public async Task TheDataRestoreOfTheCatalogDeletesTheUpdates()
        {
            Install("20240101", Catalog());
            Install("20250101", Catalog());
            // Picked by its name among all registered restorers, resolved lazily as the container
            // provides them.
            var restorer = _container.Resolve<Lazy<IEnumerable<IDataRestorer>>>().Value.Single(r => r.Name == "Product Catalog");

            await restorer.Reset(CancellationToken.None);

            // After the reset only the earlier version folder remains; the later 20250101 is
            // removed.
            Assert.Equal(new[] { "20240101" }, Directory.GetDirectories(CatalogPath).Select(Path.GetFileName));
        }

        [Fact]
        public async Task AnEmptyFolderOrAnUnreadableCatalogLeavesNoCatalog()
        {
            var changed = false;
            Manager.InstalledCatalogChanged += (_, _) => changed = true;
            Directory.CreateDirectory(CatalogPath);
            // The first start finds an empty folder; the second finds a version folder whose
            // catalog file does not hold the JSON the manager reads.
            await StartCatalog();
            Directory.CreateDirectory(Path.Combine(CatalogPath, "20240101"));
            File.WriteAllText(Path.Combine(CatalogPath, "20240101", CatalogManager.CatalogFileName), "<catalog/>");
            await StartCatalog();

            Assert.Null(Manager.Catalog);
            // Neither start may raise InstalledCatalogChanged when no catalog was read.
            Assert.False(changed);
        }

        private Task StartCatalog()
        {
            return ((IStartableComponent)Manager).Start();
        }

        private static JObject Catalog()
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AddOns", "catalog.json")));
        }

        private static void Install(string version, JObject catalog)
        {
            var folder = Directory.CreateDirectory(Path.Combine(CatalogPath, version)).FullName;
            // The folder name is the version the manager reads, as the first test shows.
            File.WriteAllText(Path.Combine(folder, CatalogManager.CatalogFileName), catalog.ToString());
        }

        private void Publish(string fileName, JObject catalog)
        {
            var folder = Directory.CreateDirectory(Path.Combine(_folder, "backend", "catalog")).FullName;
            // The using declarations are disposed in reverse order: the writer flushes into the
            // entry before the archive is written out to the file.
            using var zip = ZipFile.Open(Path.Combine(folder, fileName), ZipArchiveMode.Create);
            using var writer = new StreamWriter(zip.CreateEntry(CatalogManager.CatalogFileName).Open());
            writer.Write(catalog.ToString());
        }
    }
}
