/*
 * Collects an IP address for a device connection in a dialog that has its own Connect and Cancel
 * buttons. One constructor edits existing parameters and shows the address as text. The other
 * starts from empty parameters and offers up to five recent addresses from the connection history
 * for the same device factory. Typed addresses are written straight through to the parameters.
 * IDataErrorInfo validation enables or disables the Connect button as the view queries it.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Ralrarex.Common.Devices;
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.Services.ConnectionHistory;
    using Ralrarex.Common.Services.LinkService;
    using Ralrarex.Common.Utils;
    using Ralrarex.Visuals.Dialogs;

    /// <summary>
    ///     ViewModel for the ip address connection parameters
    /// </summary>
    public class IpAddressConnectionParameterViewModel : ConnectionParameterViewModelBase, IHaveOwnDialogButtons,
        IDataErrorInfo
    {
        private DialogButtonDefinition _cancelButton;

        private bool _comboBoxVisibility;

        private DialogButtonDefinition _connectButton;

        private bool _textBlockVisibility;

        /// <summary>
        /// Starts empty so ValidIpAddress can read it before any address is set in the history
        /// constructor.
        /// </summary>
        private string _ipAddress = string.Empty;

        public IpAddressConnectionParameterViewModel(ILinkService linkService,
            IpAddressConnectionParameters connectionParameters, IDeviceFactory deviceFactory,
            Action<IHavePopup> helpTipAction = null) : base(deviceFactory, linkService, helpTipAction)
        {
            ConnectionParameters = connectionParameters;
            // The field is filled directly, so no change notification is raised here.
            _ipAddress = ConnectionParameters.IpAddress;
            ComboBoxVisibility = false;
            TextBlockVisibility = true;
            InitDialogButtons();
        }

        public IpAddressConnectionParameterViewModel(ILinkService linkService, IConnectionHistoryService historyStorage,
            IDeviceFactory deviceFactory, Action<IHavePopup> helpTipAction = null) : base(deviceFactory, linkService,
            helpTipAction)
        {
            // In this mode IpAdresses holds the history list; the other constructor leaves it
            // null.
            ConnectionParameters = new IpAddressConnectionParameters();
            // update textblock and listbox
            ComboBoxVisibility = true;
            TextBlockVisibility = false;

            // List saved ips
            IpAdresses = new List<string>(SortIpsByDateAndDeviceType(historyStorage, deviceFactory));

            InitDialogButtons();
        }

        public IpAddressConnectionParameters ConnectionParameters { get; }

        /// <summary>
        ///     Specifies the ipwith which a connection should be established
        /// </summary>
        public string IpAddress
        {
            get => _ipAddress;
            set
            {
                _ipAddress = value;
                // Each edit goes straight into ConnectionParameters, which Parameters exposes, and
                // only ValidIpAddress is announced as changed.
                ConnectionParameters.IpAddress = value;
                NotifyOfPropertyChange(nameof(ValidIpAddress));
            }
        }

        public int SelectedIndex { get; private set; }

        public bool TextBlockVisibility
        {
            get => _textBlockVisibility;
            set
            {
                _textBlockVisibility = value;
                NotifyOfPropertyChange(nameof(TextBlockVisibility));
            }
        }

        public bool ComboBoxVisibility
        {
            get => _comboBoxVisibility;
            set
            {
                _comboBoxVisibility = value;
                if (_comboBoxVisibility)
                {
                    // Showing the combo box always preselects the first recent address, which is
                    // the newest entry because the history is sorted descending.
                    SelectedIndex = 0;
                }

                NotifyOfPropertyChange(nameof(ComboBoxVisibility));
                NotifyOfPropertyChange(nameof(SelectedIndex));
            }
        }

        public List<string> IpAdresses { get; }

        /// <summary>
        /// The view's per-column validation calls land in GetErrors.
        /// </summary>
        public string this[string columnName] => GetErrors(columnName);

        public string Error { get; }

        public List<DialogButtonDefinition> DialogButtonDefinitions { get; set; }

        /// <summary>
        /// Any non-empty text counts; the address format is not checked here.
        /// </summary>
        public bool ValidIpAddress => !(_ipAddress.IsNullOrEmpty());

        public override IDeviceConnectionParameters Parameters => ConnectionParameters;

        public Task Connect()
        {
            // Closes the dialog with result true; Cancel closes it with false.
            return TryCloseAsync(true);
        }

        public Task Cancel()
        {
            return TryCloseAsync(false);
        }

        private void InitDialogButtons()
        {
            // The Connect button is kept in a field so GetErrors can toggle its IsEnabled flag.
            _connectButton = new DialogButtonDefinition("Connect", default, true);
            _cancelButton = new DialogButtonDefinition("Cancel", default, false);

            DialogButtonDefinitions = new List<DialogButtonDefinition>
            {
                _connectButton,
                _cancelButton
            };
        }

        private List<string> SortIpsByDateAndDeviceType(IConnectionHistoryService historyStorage,
            IDeviceFactory deviceFactory)
        {
            List<string> sortedIps = new List<string>();
            // Ordered by descending timestamp, so the newest matching entries are taken first.
            // Duplicate addresses are not removed.
            foreach (var item in historyStorage.ConnectionHistoryItems
                         .OrderByDescending(obj => obj.Value.TimeStamp).ToList())
            {
                ConnectionHistoryItem history = item.Value;

                // Only entries with IP parameters that a factory of the same full type name
                // created are taken.
                if (history.ConnectionParameters is IpAddressConnectionParameters ipConnection &&
                    history.DeviceFactoryName == deviceFactory.GetType().FullName)
                {
                    sortedIps.Add(ipConnection.IpAddress);

                    // Stops after five matches; e.g. eight matching entries yield the five newest.
                    if (sortedIps.Count == 5)
                    {
                        break;
                    }
                }
            }

            return sortedIps;
        }

        private string GetErrors(string columnName)
        {
            bool ipActive = ValidIpAddress;

            // Only an empty IpAddress column reports an error and disables Connect; a query for
            // any other column, or a non-empty address, re-enables it, so the button follows the
            // latest query.
            if (columnName == nameof(IpAddress) && !ipActive)
            {
                _connectButton.IsEnabled = false;
                return "Enter valid IP address";
            }

            _connectButton.IsEnabled = true;
            return null;
        }
    }
}
