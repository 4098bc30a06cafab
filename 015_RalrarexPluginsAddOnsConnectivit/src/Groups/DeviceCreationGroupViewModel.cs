/*
 * Builds the device-connection picker by grouping the device factories that pass the constructor's
 * selector by vendor into CategorizedDeviceListViewModel instances. One shared filter text is
 * pushed into every group, and only groups left with matches are shown. BuildCategories fills the
 * private master list, then setting FilterText refreshes the bound Categories collection; the
 * constructor and the account-change handler both call them in that order. Factory availability is
 * checked only while building, which is why an account change rebuilds the groups and resets the
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public sealed class DeviceCreationGroupViewModel:
        GroupContentViewModelBase, IHandle<UserAccountChangedEvent>
    {
        /// <summary>
        /// Master list of every vendor group, including those whose filtered view is empty;
        /// Categories holds only the non-empty ones.
        /// </summary>
        private readonly List<CategorizedDeviceListViewModel> _categories = new List<CategorizedDeviceListViewModel>();
        private readonly List<IDeviceFactory> _deviceFactories;
        private readonly IDeviceTypeViewModelFactory _deviceTypeViewModelFactory;
        private readonly Type _associatedPageType;
        private string _filterText = string.Empty;

        public RangeObservableCollection<CategorizedDeviceListViewModel> Categories { get; }
            = new RangeObservableCollection<CategorizedDeviceListViewModel>();

        public override string DisplayName { get; set; } = "Connect Device";

        public DeviceCreationGroupViewModel(
            IEnumerable<IDeviceFactory> deviceFactories,
            ICoreServices coreServices,
            IDeviceTypeViewModelFactory deviceTypeViewModelFactory,
            Type associatedPageType,
            Func<IDeviceFactory, bool> selectorFunc)
        {
            // Events arrive on the UI thread, where Handle rebuilds the bound collections.
            coreServices.EventAggregator.SubscribeOnUIThread(this);
            // The selector is applied once here; factories it rejects stay out even after an
            // account change.
            _deviceFactories = deviceFactories.Where(selectorFunc).ToList();
            _deviceTypeViewModelFactory = deviceTypeViewModelFactory;
            _associatedPageType = associatedPageType;
            BuildCategories();
            // Setting the property, not the field, is what first fills each group's DeviceTypes
            // and the Categories collection; without it the view stays empty.
            FilterText = string.Empty;
            SortingIndex = 1;
        }

        /// <summary>
        /// Text filter for all device types, categories updated based on this filter.
        /// </summary>
        public string FilterText
        {
            get => _filterText;
            set
            {
                _filterText = value;
                Categories.Clear();
                Categories.AddRange(FilterCategories(_filterText));
            }
        }

        /// <summary>
        /// Account has changed, this has to lead to a new set of device factory available
        /// </summary>
        public void Handle(UserAccountChangedEvent message)
        {
            // Re-evaluates IsAvailable for the new account from the stored factory list, then
            // reapplies an empty filter, discarding any text the user had typed.
            BuildCategories();
            FilterText = string.Empty;
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is ManageConnectionsGenericViewModel vm && vm.AssociatedPageType == _associatedPageType;

        public override void Dispose()
        {
            foreach (var category in _categories)
            {
                foreach (var deviceType in category.DeviceTypes)
                {
                    deviceType.Dispose();
                }
            }

            base.Dispose();
        }

        private void BuildCategories()
        {
            _categories.Clear();

            // The vendor serves as the category name, and DistinctBy yields each vendor once.
            foreach (var category in _deviceFactories
                .DistinctBy(d => d.Description.Vendor)
                .Select(d => d.Description.Vendor))
            {
                // Unavailable factories are dropped here, but their vendor still gets a group; a
                // group left with no device types is hidden by FilterCategories.
                var deviceTypes = _deviceFactories
                    .Where(d => d.Description.Vendor == category)
                    .Where(d => d.IsAvailable())
                    .Select(d => _deviceTypeViewModelFactory.CreateDeviceTypeViewModel(d))
                    .ToList();

                _categories.Add(new CategorizedDeviceListViewModel(category, deviceTypes));
            }
        }

        /// <summary>
        /// Filter categories, only include categories with device types matching the filter
        /// </summary>
        private IEnumerable<CategorizedDeviceListViewModel> FilterCategories(string filter)
        {
            // Each group filters itself first, so the Any check below sees the new results.
            _categories.ForEach(d => d.FilterText = filter);
            // A one-word filter equal to a vendor name keeps that whole vendor group, because each
            // of its types matches on vendor.
            return (from device in _categories where device.DeviceTypes.Any() select device);
        }

        /// <summary>
        /// Same work as Handle; it runs synchronously, so the returned task is already complete.
        /// </summary>
        public Task HandleAsync(UserAccountChangedEvent message, CancellationToken cancellationToken)
        {
            Handle(message);
            return Task.CompletedTask;
        }
    }
}
