/*
 * Shows the "Device Reconnect" panel for a history entry. The panel holds an editable name, the
 * stored connection parameters and a reconnect button. UpdateCurrentItem unhooks the state events
 * of the previous device, loads the stored connection record and finds the matching device
 * factory. It then fills the parameter view, recomputes whether reconnect is allowed, and hooks
 * the new device's events. The button is enabled only when a factory is found and the device is
 * not Online. Device state changes and device removals re-evaluate it. Name edits go to the name
 * service, and rename events from that service update the name box.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public class MasterHistoryInfoViewModel : GroupContentViewModelBase
    {
        private readonly IEnumerable<IDeviceFactory> _deviceFactories;
        private readonly IDeviceManager _deviceManager;
        private readonly IConnectionHistoryService _historyStorageService;
        private readonly INameService _nameService;
        private readonly IItemSelectorNavigator _navigator;

        private ConnectionHistoryItem _connectionHistoryItem;
        private IDictionary<string, string> _connectionParameters;
        private bool _creationParametersVisible;
        private IDeviceFactory _deviceFactory;
        private bool _isReconnectEnabled;
        private DeviceTypeViewModel _parameterView;

        public MasterHistoryInfoViewModel(
            IDeviceManager deviceManager,
            IConnectionHistoryService historyStorageService,
            INameService nameService,
            IEnumerable<IDeviceFactory> deviceFactories, IItemSelectorNavigator navigator)
        {
            _deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
            _nameService = nameService ?? throw new ArgumentNullException(nameof(nameService));
            _historyStorageService = historyStorageService ?? throw new ArgumentNullException(nameof(historyStorageService));
            _deviceFactories = deviceFactories ?? throw new ArgumentNullException(nameof(deviceFactories));
            _navigator = navigator ?? throw new ArgumentNullException(nameof(navigator));

            // Empty input is rejected by the validator. Confirmed text is passed to SaveName.
            NameVm = new EditBoxViewModel
            {
                InputConfirmationCallback = SaveName,
                InputValidator = new StringNotEmptyInputValidator()
            };
            // These subscriptions last for the whole lifetime of the object and are removed in
            // Dispose.
            _deviceManager.DeviceRemoved += DeviceManager_DeviceRemoved;
            _nameService.RenameEvent += NameService_RenameEvent;
        }

        public override string DisplayName => "Device Reconnect";
        public HistoryItem CurrentHistoryItem => CurrentItem as HistoryItem;

        public DeviceTypeViewModel ParameterView
        {
            get => _parameterView;
            set => Set(ref _parameterView, value);
        }

        public bool CreationParametersVisible
        {
            get => _creationParametersVisible;
            set => Set(ref _creationParametersVisible, value);
        }

        public bool IsReconnectEnabled
        {
            get => _isReconnectEnabled;
            set => Set(ref _isReconnectEnabled, value);
        }

        public bool HasHeader => true;
        public bool HasHelp => false;
        public EditBoxViewModel NameVm { get; }

        public IDictionary<string, string> ConnectionParameters
        {
            get => _connectionParameters;
            set
            {
                // Setting the same value again raises no change notification.
                if (Equals(value, _connectionParameters))
                {
                    return;
                }

                _connectionParameters = value;
                NotifyOfPropertyChange(nameof(ConnectionParameters));
            }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Both the document and the item must be history types.
            return doc is HistoryDocViewModel && item is HistoryItem;
        }

        public override void Dispose()
        {
            NameVm?.Dispose();
            _deviceManager.DeviceRemoved -= DeviceManager_DeviceRemoved;
            _nameService.RenameEvent -= NameService_RenameEvent;
            base.Dispose();
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            // This must run before Initialize replaces _connectionHistoryItem, because the device
            // lookup uses that record. Otherwise the old device would keep its handler attached.
            DisconnectDeviceEvents();
            base.UpdateCurrentItem(item);
            Initialize();
            // Raises change notification for every property, so the view rereads all values set by
            // Initialize.
            this.Refresh();
            ConnectDeviceEvents();
        }

        /// <summary>
        /// The Boolean result of Reconnect is not used. The caller gets control back at the first
        /// await.
        /// </summary>
        public async void ReconnectCommand()
        {
            await Reconnect();
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // Activation and UpdateCurrentItem can both subscribe. The remove-then-add in
            // ConnectDeviceEvents keeps the handler attached only once.
            ConnectDeviceEvents();
            await base.OnActivateAsync(cancellationToken);
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            DisconnectDeviceEvents();
            await base.OnDeactivateAsync(close, cancellationToken);
        }

        private void ConnectDeviceEvents()
        {
            // The connected device is looked up by the stored connection parameters. Nothing is
            // hooked if there is no record or no connected device that is IConnectable.
            var connectable = _deviceManager.GetConnectedDevice(_connectionHistoryItem?.ConnectionParameters) as IConnectable;
            if (connectable != null)
            {
                connectable.StateChanged -= Device_StateChanged;
                connectable.StateChanged += Device_StateChanged;
            }
        }

        private void DisconnectDeviceEvents()
        {
            var connectable = _deviceManager.GetConnectedDevice(_connectionHistoryItem?.ConnectionParameters) as IConnectable;
            if (connectable != null)
            {
                connectable.StateChanged -= Device_StateChanged;
            }
        }

        private void Device_StateChanged(object sender, DeviceStateChangedEventArgs e)
        {
            SetReconnectButtonEnabled(e.NewState);
        }

        private void DeviceManager_DeviceRemoved(object sender, DeviceRemovedEventArgs e)
        {
            // When the removed device matches this entry's unique name, the button is recomputed
            // from the current lookup.
            if (e.Device.Identity.UniqueId == _connectionHistoryItem?.DeviceUniqueName)
            {
                SetReconnectButtonEnabled(null);
            }
        }

        private void Initialize()
        {
            // Order matters. The factory lookup and the parameter view need the connection record,
            // and the button state needs both the record and the factory.
            InitializeNameControl();
            SetConnectionHistoryItem();
            SetDeviceFactory();
            SetCreationParameterView();
            SetReconnectButtonEnabled(null);
        }

        private void InitializeNameControl()
        {
            NameVm.SetText(CurrentHistoryItem.Text, false);
            // DefaultText is set to the device name, which is the fallback when a rename clears
            // the name.
            NameVm.DefaultText = CurrentHistoryItem.DeviceName;
        }

        private void SetDeviceFactory()
        {
            // Factories are matched by the full name of their runtime type, as stored in the
            // record. If none matches, _deviceFactory is null and reconnect stays disabled.
            _deviceFactory = _deviceFactories.FirstOrDefault(m => m.GetType().FullName == _connectionHistoryItem.DeviceFactoryName);
        }

        private void SetConnectionHistoryItem()
        {
            _connectionHistoryItem = _historyStorageService.GetHistoryItem(CurrentHistoryItem.DeviceUniqueName);
        }

        private void SetCreationParameterView()
        {
            // Select ignores the factory and returns the record's parameters. The result is
            // therefore non-null only when a matching factory exists and the record has
            // parameters.
            var listParam = _deviceFactories.Where(d => d.GetType().FullName == _connectionHistoryItem.DeviceFactoryName)
                .Select(d => _connectionHistoryItem.ConnectionParameters).FirstOrDefault();

            if (listParam != null)
            {
                CreationParametersVisible = true;
                ConnectionParameters = listParam.GetParametersAsDictionary();
            }
            else
            {
                // ConnectionParameters keeps its earlier value here and is only hidden.
                CreationParametersVisible = false;
            }
        }

        private void SetReconnectButtonEnabled(DeviceState? deviceState = null)
        {
            var deviceFactoryExists = _deviceFactory != null;
            if (deviceState == null)
            {
                var connectable = _deviceManager.GetConnectedDevice(_connectionHistoryItem?.ConnectionParameters) as IConnectable;
                if (connectable != null)
                {
                    deviceState = connectable.State;
                }
            }

            // Factory found and no connected device: the state stays null, which is not Online, so
            // the button is enabled. Factory found and device Online: disabled. No factory: always
            // disabled.
            IsReconnectEnabled = deviceFactoryExists && deviceState != DeviceState.Online;
        }


        private async Task<bool> Reconnect()
        {
            // Disabling the button before the await stops a second attempt from starting while
            // this one runs.
            IsReconnectEnabled = false;
            var connection = _deviceFactory.CreateConnection(_connectionHistoryItem.ConnectionParameters);
            // The history entry's Text is passed to the device manager together with the
            // connection and factory.
            var connected = await _deviceManager.ConnectDevice(connection, _deviceFactory, CurrentHistoryItem.Text);
            if (connected)
            {
                // On success the button stays disabled until a later state change or removal
                // enables it again.
                await NavigateToDevice();
            }
            else
            {
                IsReconnectEnabled = true;
            }

            return connected;
        }

        private Task NavigateToDevice()
        {
            // Navigates to the first item whose device has the unique id stored in the history
            // record.
            return _navigator.NavigateTo(model =>
            {
                var device = model.ItemModel as IDevice;
                return device != null && device.Identity.UniqueId == _connectionHistoryItem.DeviceUniqueName;
            });
        }

        private void NameService_RenameEvent(object sender, RenameEventArgs e)
        {
            if (CurrentHistoryItem?.DeviceUniqueName == e.Id)
            {
                // A rename to an empty name puts the device's default name back in the box.
                if (string.IsNullOrEmpty(e.Name))
                {
                    NameVm.SetText(CurrentHistoryItem?.DeviceName, false);
                    return;
                }

                NameVm.SetText(e.Name, false);
            }
        }

        private void SaveName(string name)
        {
            // Without a current history item the confirmed name is dropped.
            if (CurrentHistoryItem != null)
            {
                _nameService.Rename(CurrentHistoryItem.DeviceUniqueName, name);
            }
        }
    }
}
