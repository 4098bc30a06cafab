/*
 * Presents the device selected in the catalog item selector as a document. Each time the current
 * item changes, it wraps a selector entry's item in a new DeviceViewModel built from the catalog
 * manager and feature builder, or clears it for any other item. Other views read EntryVm and
 * IsItemValid, and the document is tied only to the device info page.
 */
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;
using Ralrarex.Plugins.AddOns.Catalog.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs
{
    public class CatalogDeviceDocViewModel : DocViewModelBase, ICatalogDeviceDocViewModel
    {
        private readonly ICatalogManager _catalogManager;
        private readonly IFeatureBuilder _featureBuilder;
        private IDeviceViewModel _entryVm;

        public CatalogDeviceDocViewModel(ICatalogManager catalogManager, IFeatureBuilder featureBuilder) : base()
        {
            DisplayName = "Device Information";
            _catalogManager = catalogManager ?? throw new ArgumentNullException(nameof(_catalogManager));
            _featureBuilder = featureBuilder;
        }

        public IDeviceViewModel EntryVm
        {
            get => _entryVm;
            private set
            {
                // IsItemValid is derived from EntryVm, so both change notifications are raised on
                // every assignment.
                _entryVm = value;
                NotifyOfPropertyChange(nameof(IsItemValid));
                NotifyOfPropertyChange(nameof(EntryVm));
            }
        }

        public bool IsItemValid => EntryVm != null;

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            if (item is SelectorEntryViewModel entry)
            {
                // A fresh view model is built for each selection; the previous one is dropped, not
                // updated.
                EntryVm = new DeviceViewModel(entry.Item, _catalogManager, _featureBuilder);
            }
            else
            {
                EntryVm = null;
            }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (item is DeviceInfoPage)
            {
                return true;
            }
            return false;
        }
    }
}
