/*
 * Side-panel group that runs a device search limited by a factory selector, reports the connected
 * devices through the notification service, and can disconnect every sub-device of the
 * workstation. Its two enabling flags are computed on read and have no backing fields. Handlers on
 * the search handler's property changes and the device manager's update event re-raise them for
 * the view. Dispose removes both handlers; until then the services hold references to this
 * instance.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    /// <summary>
    /// Side panel of a connection page: searches the devices of the page's device factories and
    /// connects every one found, and (on the page that manages all connections) disconnects every
    /// connected device.
    /// </summary>
    public sealed class AutoConnectionViewModel : GroupContentViewModelBase
    {
        private readonly Type _associatedPageType;
        private readonly IDeviceManager _deviceManager;
        private readonly IDeviceSearchHandler _deviceSearchHandler;
        private readonly INotificationService _notificationService;
        /// <summary>
        /// Picks which device factories the search uses; it is passed unchanged to SearchDevices.
        /// </summary>
        private readonly Func<IDeviceFactory, bool> _selectorFunc;

        public AutoConnectionViewModel(
            IDeviceSearchHandler deviceSearchHandler,
            IDeviceManager deviceManager,
            ICoreServices coreServices,
            Type associatedPageType,
            Func<IDeviceFactory, bool> selectorFunc,
            bool showDisconnectAllButton)
        {
            _deviceSearchHandler = deviceSearchHandler;
            _deviceManager = deviceManager;
            _notificationService = coreServices.NotificationService;
            _associatedPageType = associatedPageType;
            _selectorFunc = selectorFunc;
            ShowDisconnectAllButton = showDisconnectAllButton;
            SortingIndex = 0;
            // Without these two subscriptions the view would never learn that CanSearchAndConnect
            // or CanDisconnectAll changed.
            _deviceSearchHandler.PropertyChanged += DeviceSearchHandler_PropertyChanged;
            _deviceManager.DevicesUpdatedEvent += DeviceManager_DevicesUpdatedEvent;
        }

        public override string DisplayName { get; set; } = "Automatic Connection";

        public bool ShowDisconnectAllButton { get; }

        public bool CanSearchAndConnect => !_deviceSearchHandler.IsBusy;

        /// <summary>
        /// True while the workstation has at least one sub-device; it is refreshed on each
        /// DevicesUpdatedEvent.
        /// </summary>
        public bool CanDisconnectAll => _deviceManager.Workstation.SubDevices.Any();

        /// <summary>
        /// The page type must be exactly equal, so a document for a derived page type does not get
        /// this group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is ManageConnectionsGenericViewModel vm && vm.AssociatedPageType == _associatedPageType;

        /// <summary>
        /// Searches and connects the devices of the page's factories; tells how many were connected.
        /// </summary>
        public async Task SearchAndConnect()
        {
            try
            {
                var result = await _deviceSearchHandler.SearchDevices(_selectorFunc);
                var count = result.ConnectedDevicesParameters.Count;
                // With no connected device the detail says none was found; otherwise the connected
                // devices' parameters are joined with commas.
                _notificationService.NotifyInfo($"{count} device{count.IfNotOne("s")} connected",
                    count == 0 ? "No further device was found." : string.Join(", ", result.ConnectedDevicesParameters));
            }
            catch (Exception e)
            {
                // Any failure of the search becomes an error notification here and does not reach
                // the caller.
                _notificationService.NotifyError("Search failed", e.Message);
            }
        }

        public async Task DisconnectAll()
        {
            // The ToList copy keeps the loop from enumerating SubDevices while disconnecting may
            // remove devices from it.
            foreach (var device in _deviceManager.Workstation.SubDevices.ToList())
            {
                // Devices are disconnected one at a time; an exception ends the loop and leaves
                // the rest connected.
                await _deviceManager.Disconnect(device);
            }
        }

        public override void Dispose()
        {
            _deviceSearchHandler.PropertyChanged -= DeviceSearchHandler_PropertyChanged;
            _deviceManager.DevicesUpdatedEvent -= DeviceManager_DevicesUpdatedEvent;
            base.Dispose();
        }

        private void DeviceSearchHandler_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsBusy affects CanSearchAndConnect, so other property changes are ignored.
            if (e.PropertyName == nameof(IDeviceSearchHandler.IsBusy))
            {
                NotifyOfPropertyChange(nameof(CanSearchAndConnect));
            }
        }

        private void DeviceManager_DevicesUpdatedEvent(object sender, EventArgs e)
        {
            NotifyOfPropertyChange(nameof(CanDisconnectAll));
        }
    }
}
