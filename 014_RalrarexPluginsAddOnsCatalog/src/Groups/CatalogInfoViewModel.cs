/*
 * Shows the installed catalog's version and product count in the overview group and lets the user
 * trigger an update check. Both values are filled only when the catalog manager raises
 * InstalledCatalogChanged, so they stay null until the first such event after construction.
 */
using System;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups
{
    public class CatalogInfoViewModel : GroupContentViewModelBase
    {
        private readonly ICatalogManager _catalogManager;
        private readonly ICatalogUpdater _catalogUpdater;

        public override string DisplayName => "Product Catalog";
        public string Version { get; private set; }
        public string ItemsCount { get; private set; }

        public CatalogInfoViewModel(ICatalogManager catalogManager, ICatalogUpdater catalogUpdater)
        {
            _catalogManager = catalogManager;
            _catalogUpdater = catalogUpdater;
            _catalogManager.InstalledCatalogChanged += CatalogManager_InstalledCatalogChanged;
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Shown only beside the catalog overview document, whatever item is selected.
            return doc is Docs.CatalogOverviewDocViewModel;
        }

        public async void SearchUpdate()
        {
            await _catalogUpdater.CheckForUpdate();
        }

        private void CatalogManager_InstalledCatalogChanged(object sender, EventArgs e)
        {
            Version = _catalogManager.Catalog.Version.ToString();
            // Counts every product info in the catalog structure and formats the count as text
            // with ToNumberString.
            ItemsCount = _catalogManager.Catalog.CatalogStructure.GetProductInfos().Count().ToNumberString();
            // Both properties have private setters that raise no notification, so the change is
            // announced here once both are set.
            NotifyOfPropertyChange(nameof(ItemsCount));
            NotifyOfPropertyChange(nameof(Version));
        }
    }
}
