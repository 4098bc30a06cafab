/*
 * Shows the connection details of the selected connectable device in the Profinet connection
 * topology document, and lets the user disconnect it or open an IP settings dialog. The panel's
 * device is read from the current item on every access, so the event wiring follows the item.
 * UpdateCurrentItem detaches from the old device, switches the item, attaches to the new device
 * and calls Initialize. Initialize recomputes every visibility and enabled flag and the parameter
 * dictionary. Device state changes rerun Initialize, and a device removal reported by the device
 * manager closes the dialog and navigates back to connection management.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Protocols.Dcp;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System;
using Ralrarex.Common.Devices.Profinet;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Profinet
{
    public class ProfinetConnectionViewModel : GroupContentViewModelBase
    {
        private readonly ICoreServices _coreServices;
        private readonly IDcpHandler _dcpHandler;
        private readonly IDeviceManager _deviceManager;
        private readonly IItemSelectorNavigator _itemSelectorNavigator;
        private IDictionary<string, string> _connectionParameters;
        private bool _creationParametersVisible;
        private string _disconnectText;
        private Visibility _disconnectVisibility = Visibility.Collapsed;
        /// <summary>
        /// Set by SetIpAddress so that DeviceManager_DeviceRemoved can close the dialog, and
        /// cleared there once it has been closed.
        /// </summary>
        private DialogViewModel _ipSettingDialog;
        private Visibility _ipSettingVisibility = Visibility.Collapsed;
        private bool _isDisconnectEnabled;
        private bool _isProfinetDeviceEnabled;
        private DeviceTypeViewModel _parameterView;

        public ProfinetConnectionViewModel(
            IDeviceManager deviceManager,
            IDcpHandler dcpHandler,
            ICoreServices coreServices,
            IItemSelectorNavigator itemSelectorNavigator)
        {
            // Only this argument is checked at once, because the constructor subscribes to its
            // DeviceRemoved event a few lines below.
            _deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
            _dcpHandler = dcpHandler;
            _coreServices = coreServices;
            _itemSelectorNavigator = itemSelectorNavigator;

            _deviceManager.DeviceRemoved += DeviceManager_DeviceRemoved;
        }

        public override string DisplayName => "Profinet Connection Info";

        public override int SortingIndex => 1;

        public bool CreationParametersVisible
        {
            get => _creationParametersVisible;
            set
            {
                _creationParametersVisible = value;
                NotifyOfPropertyChange(nameof(CreationParametersVisible));
            }
        }

        public DeviceTypeViewModel ParameterView
        {
            get => _parameterView;
            set
            {
                _parameterView = value;
                NotifyOfPropertyChange(nameof(ParameterView));
            }
        }

        public IDictionary<string, string> ConnectionParameters
        {
            get => _connectionParameters;
            set => Set(ref _connectionParameters, value);
        }

        public string DisconnectText
        {
            get => _disconnectText;
            set => Set(ref _disconnectText, value);
        }

        public Visibility DisconnectVisibility
        {
            get => _disconnectVisibility;
            set => Set(ref _disconnectVisibility, value);
        }

        public Visibility IpSettingVisibility
        {
            get => _ipSettingVisibility;
            set => Set(ref _ipSettingVisibility, value);
        }

        public bool IsDisconnectEnabled
        {
            get => _isDisconnectEnabled;
            set => Set(ref _isDisconnectEnabled, value);
        }

        public bool IsProfinetDeviceEnabled
        {
            get => _isProfinetDeviceEnabled;
            set => Set(ref _isProfinetDeviceEnabled, value);
        }

        /// <summary>
        /// Evaluated anew on each access from CurrentItem. It is null when there is no item or its
        /// model is not IConnectable, so event wiring always acts on whatever item is current at
        /// the moment of the call.
        /// </summary>
        private IConnectable Device => CurrentItem?.ItemModel as IConnectable;

        /// <summary>
        /// Unsubscribes from the device manager, whose event otherwise keeps a reference to this
        /// panel and keeps calling its handler after disposal.
        /// </summary>
        public override void Dispose()
        {
            _deviceManager.DeviceRemoved -= DeviceManager_DeviceRemoved;
            base.Dispose();
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is ProfinetConnectionTopologyDocViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            // Detaching has to happen before the base call changes CurrentItem, because afterwards
            // Device already refers to the new item and the old device's StateChanged handler
            // could no longer be removed.
            DisconnectEvents();

            base.UpdateCurrentItem(item);

            ConnectEvents();

            Initialize();
        }

        public void Disconnect()
        {
            if (Device == null)
            {
                return;
            }

            // Unsubscribes first, so that state changes raised while the device disconnects no
            // longer call Initialize on this panel.
            DisconnectEvents();
            _deviceManager.Disconnect(Device);
        }

        public async Task SetIpAddress()
        {
            // Only Profinet connection parameters open the dialog; for any other parameter type
            // the call does nothing.
            if (Device.ConnectionParameters is ProfinetDeviceConnectionParameters parameters)
            {
                var model = new ProfinetConnectionParameterViewModel(Device, parameters, _deviceManager, _coreServices.WindowManager, _dcpHandler);
                _ipSettingDialog = new DialogViewModel("IP settings of " + parameters.DeviceName, model, DialogSize.Medium);
                await _coreServices.WindowManager.ShowDialogAsync(_ipSettingDialog);
            }
        }

        /// <summary>
        /// Reattaches to the current device and rebuilds the display, so state changes missed while
        /// the panel was inactive are picked up.
        /// </summary>
        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            ConnectEvents();
            Initialize();
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // Stops reacting to device state changes while the panel is inactive; OnActivateAsync
            // reattaches.
            DisconnectEvents();
        }

        /// <summary>
        /// When this panel's Profinet device is removed, any open IP dialog is closed and the
        /// navigator returns to the connection management view, since this panel no longer has a
        /// device.
        /// </summary>
        private void DeviceManager_DeviceRemoved(object sender, DeviceRemovedEventArgs e)
        {
            if (e.Device is IDcpProfinetDevice && e.Device == Device)
            {
                if (_ipSettingDialog != null)
                {
                    _ipSettingDialog.TryCloseAsync();
                    // Cleared so that a later removal does not try to close the same dialog again.
                    _ipSettingDialog = null;
                }

                _itemSelectorNavigator.NavigateTo(vm => vm is ManageConnectionsViewModel);
            }
        }

        private void ConnectEvents()
        {
            // Removing the handler first keeps it from being attached twice when ConnectEvents
            // runs repeatedly for the same device, for example on activation after
            // UpdateCurrentItem.
            DisconnectEvents();

            if (Device == null)
            {
                return;
            }
            Device.StateChanged += Master_StateChanged;
        }

        private void DisconnectEvents()
        {
            if (Device == null)
            {
                return;
            }

            Device.StateChanged -= Master_StateChanged;
        }

        private void Master_StateChanged(object sender, DeviceStateChangedEventArgs e)
        {
            Initialize();
        }

        private void Initialize()
        {
            // With no connectable device, every control is hidden or disabled and the parameter
            // list is cleared.
            if (Device == null)
            {
                CreationParametersVisible = false;
                DisconnectVisibility = Visibility.Collapsed;
                IpSettingVisibility = Visibility.Collapsed;
                IsDisconnectEnabled = false;
                IsProfinetDeviceEnabled = false;
                ConnectionParameters = null;
                return;
            }

            DisconnectVisibility = Visibility.Visible;
            // Only Profinet connection parameters enable the device controls, set the disconnect
            // text and show the IP settings button.
            switch (Device.ConnectionParameters)
            {
                case ProfinetDeviceConnectionParameters _:
                    IsProfinetDeviceEnabled = true;
                    DisconnectText = "Disconnect";
                    IpSettingVisibility = Visibility.Visible;
                    break;
            }

            IsDisconnectEnabled = true;

            // Rebuilt on every call, so each device state change refreshes the displayed
            // parameters.
            ConnectionParameters = Device.ConnectionParameters.GetParametersAsDictionary();

            // A new parameter view is created for each call, and its own flag decides whether the
            // creation parameters are shown.
            ParameterView = new DeviceTypeViewModel(Device.ConnectionParameters);
            CreationParametersVisible = ParameterView?.CreationParametersVisible ?? false;
        }
    }
}
