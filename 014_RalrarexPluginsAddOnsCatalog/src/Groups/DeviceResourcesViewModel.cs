/*
 * Decides whether the device document gets an "Available Functions" group by looking up an IODD
 * for the device shown there, and lets the user open that IODD in the IODD explorer module. The
 * association check has side effects: it stores the document, runs the lookup and keeps the found
 * IODD. ShowIodd therefore acts on the result of the most recent check.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Plugins.AddOns.Catalog.Docs;
using Caliburn.Micro;
using Iodd = Ralrarex.Common.Import.IoLink.Iodd;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups
{
    public class DeviceResourcesViewModel : GroupContentViewModelBase
    {
        public const string IoddExplorerModuleId = "IODDEXPLORER";
        private readonly ICatalogManager _catalogManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IIoddManager _ioddManager;
        private ICatalogDeviceDocViewModel _catalogDeviceDocVm;
        private Iodd _iodd;

        public DeviceResourcesViewModel(IIoddManager ioddManager, IEventAggregator eventAggregator, ICatalogManager catalogManager, IDeviceModelManager deviceModelManager)
        {
            _ioddManager = ioddManager ?? throw new ArgumentNullException(nameof(ioddManager));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _catalogManager = catalogManager ?? throw new ArgumentNullException(nameof(catalogManager));
        }

        public override string DisplayName => "Available Functions";
        public override int SortingIndex => 0;
        /// <summary>
        /// True only after a lookup has found an IODD; it drives both the group's visibility and
        /// ShowIodd.
        /// </summary>
        public bool HasIodd => _iodd != null;

        public async Task ShowIodd()
        {
            if (_iodd == null)
            {
                return;
            }

            // The module selection is awaited before the IODD selection is published, so the
            // explorer module event goes out first.
            await _eventAggregator.PublishOnCurrentThreadAsync(new SelectModuleEvent(IoddExplorerModuleId));
            await _eventAggregator.PublishOnCurrentThreadAsync(new SelectIoddEvent(_iodd));
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (doc is ICatalogDeviceDocViewModel catDoc)
            {
                _catalogDeviceDocVm = catDoc;
                FindIodd();
                return HasIodd;
            }

            return false;
        }

        private void FindIodd()
        {
            int moduleId = 350;
            IDeviceViewModel device = _catalogDeviceDocVm.EntryVm;

            // A catalog mapping from the device's Id takes precedence; only devices absent from
            // that mapping are looked up by product id. Both lookups pass the same module id.
            if (_catalogManager.Catalog.CatalogStructure.IdToDeviceId.TryGetValue(device.Id, out int iddId))
            {
                _iodd = _ioddManager.FindIodd(moduleId, iddId);
            }
            else
            {
                _iodd = _ioddManager.FindIoddByProductId(moduleId, device.ProductId);
            }

            // Raised even when the result is unchanged, since _iodd is replaced on every lookup.
            NotifyOfPropertyChange(nameof(HasIodd));
        }
    }
}
