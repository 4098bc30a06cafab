/*
 * Edits an IP address and TCP port for a device connection, writing each change straight into an
 * IpAddressAndPortConnectionParameters object that Parameters exposes. One constructor edits given
 * parameters with the combo box hidden; the other starts from the factory's default parameters, or
 * a new object, and offers up to five addresses from the connection history in a combo box.
 * Validation runs through IDataErrorInfo: each indexer call reparses PortString, commits it to
 * Port when valid, and enables or disables the Connect button this view model supplies for its
 * dialog. Connect and Cancel close the screen with true or false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;

[UsedImplicitly]
internal class IpAddressAndPortConnectionParameterViewModel : ConnectionParameterViewModelBase, IHaveOwnDialogButtons, IDataErrorInfo
{
    /// <summary>
    /// Largest value a 16-bit TCP port holds; port 0 is rejected separately in ValidAndSetIpPort.
    /// </summary>
    private const int MaxTcpPort = 65535;
    private DialogButtonDefinition _cancelButton;
    private bool _comboBoxVisibility;
    private DialogButtonDefinition _connectButton;
    private int _port;
    /// <summary>
    /// Raw text from the binding; it may be unparsable until ValidAndSetIpPort accepts it and
    /// commits it to _port.
    /// </summary>
    private string _portString;

    /// <summary>
    /// Starts empty, so ValidIpAddress is false until an address arrives.
    /// </summary>
    private string _ipAddress = string.Empty;

    public IpAddressAndPortConnectionParameterViewModel(ILinkService linkService,
        IpAddressAndPortConnectionParameters ipAddressAndPortConnectionParameters, IDeviceFactory deviceFactory,
        Action<IHavePopup> helpTipAction = null) : base(deviceFactory, linkService, helpTipAction)
    {
        ConnectionParameters = ipAddressAndPortConnectionParameters;
        // Assigns the field, so nothing is written back to the parameters and no notification is
        // raised during construction.
        _ipAddress = ConnectionParameters.IpAddress;
        // The Port setter also fills _portString, so port 502 appears as the text "502".
        Port = ConnectionParameters.Port;
        ComboBoxVisibility = false;
        InitDialogButtons();
    }

    public IpAddressAndPortConnectionParameterViewModel(ILinkService linkService,
        IConnectionHistoryService historyStorage, IDeviceFactory deviceFactory, Action<IHavePopup> helpTipAction = null) : base(
        deviceFactory, linkService, helpTipAction)
    {
        ConnectionParameters =
            deviceFactory.GetDefaultParameters() as IpAddressAndPortConnectionParameters ??
            new IpAddressAndPortConnectionParameters();
        ComboBoxVisibility = true;
        // The history list is built once here; later history changes do not reach this instance.
        IpAddresses = new List<string>(SortIpsByDateAndDeviceType(historyStorage, deviceFactory));
        Port = ConnectionParameters.Port;
        InitDialogButtons();
    }

    public IpAddressAndPortConnectionParameters ConnectionParameters { get; }

    public int SelectedIndex { get; private set; }

    public bool ComboBoxVisibility
    {
        get => _comboBoxVisibility;
        set
        {
            _comboBoxVisibility = value;
            if (_comboBoxVisibility)
            {
                // Showing the combo box preselects index 0, the newest entry since history is
                // sorted newest first; hiding it leaves the index unchanged.
                SelectedIndex = 0;
            }

            NotifyOfPropertyChange(nameof(ComboBoxVisibility));
            NotifyOfPropertyChange(nameof(SelectedIndex));
        }
    }

    public List<string> IpAddresses { get; }

    public string IpAddress
    {
        get => _ipAddress;
        set
        {
            _ipAddress = value;
            // Writes through so Parameters always holds the latest entry; DeviceTypeViewModel
            // clones it before connecting.
            ConnectionParameters.IpAddress = value;
            NotifyOfPropertyChange(nameof(ValidIpAddress));
        }
    }

    public string PortString
    {
        get => _portString;
        // Only stores and notifies; the numeric Port changes later, when validation runs
        // ValidAndSetIpPort.
        set => Set(ref _portString, value);
    }

    public int Port
    {
        get => _port;
        set
        {
            _port = value;
            // Assigning the field bypasses the PortString setter, so no PortString notification
            // comes from here.
            _portString = value.ToString();
            ConnectionParameters.Port = value;
            NotifyOfPropertyChange(nameof(ValidIpAddress));
        }
    }

    /// <summary>
    /// Only checks for non-empty text; any string, for example "abc", counts as valid.
    /// </summary>
    public bool ValidIpAddress => !_ipAddress.IsNullOrEmpty();

    public override IDeviceConnectionParameters Parameters => ConnectionParameters;
    /// <summary>
    /// WPF queries this per bound property; a null result means no error.
    /// </summary>
    public string this[string columnName] => GetErrors(columnName);
    public string Error { get; }

    public List<DialogButtonDefinition> DialogButtonDefinitions { get; set; }

    public Task Connect()
    {
        return TryCloseAsync(true);
    }

    public Task Cancel()
    {
        return TryCloseAsync(false);
    }

    private bool ValidAndSetIpPort()
    {
        // Parsing to uint rejects negative and non-numeric text such as "-1" or "80a"; "70000"
        // parses but fails the range check.
        var correctIp = uint.TryParse(PortString, out var newPort);
        if (!correctIp)
        {
            return false;
        }

        if (newPort is > MaxTcpPort or 0)
        {
            return false;
        }

        // Committing here also updates ConnectionParameters.Port as a side effect of validation.
        Port = (int)newPort;
        return true;
    }

    private void InitDialogButtons()
    {
        // Kept in a field so GetErrors can toggle IsEnabled as the input changes.
        _connectButton = new DialogButtonDefinition("Connect", null, true);
        _cancelButton = new DialogButtonDefinition("Cancel", null, false);
        DialogButtonDefinitions = new List<DialogButtonDefinition>
        {
            _connectButton,
            _cancelButton
        };
    }

    /// <summary>
    /// Orders by descending timestamp, so the newest entries come first; stops after 5 matching
    /// addresses. Port history entries count only if their parameters are
    /// IpAddressConnectionParameters.
    /// </summary>
    private List<string> SortIpsByDateAndDeviceType(IConnectionHistoryService historyStorage,
        IDeviceFactory deviceFactory)
    {
        var ipAddresses = new List<string>();

        foreach (var item in historyStorage.ConnectionHistoryItems
                     .OrderByDescending(obj => obj.Value.TimeStamp)
                     .ToList())
        {
            var historyItem = item.Value;

            // Matches by the factory's full type name; the same address in several entries is
            // added each time, not deduplicated.
            if (historyItem.ConnectionParameters is IpAddressConnectionParameters ipAddressParameters
                && historyItem.DeviceFactoryName == deviceFactory.GetType().FullName)
            {
                ipAddresses.Add(ipAddressParameters.IpAddress);
                if (ipAddresses.Count == 5)
                {
                    break;
                }
            }
        }

        return ipAddresses;
    }

    private string GetErrors(string columnName)
    {
        // Port validation runs on every call whatever column is asked, so a query for IpAddress
        // also commits a valid PortString to Port.
        var correctIpAndPort = ValidAndSetIpPort();
        var correctIp = ValidIpAddress;
        switch (columnName)
        {
            case nameof(PortString):
                if (!correctIpAndPort)
                {
                    _connectButton.IsEnabled = false;
                    return $"Enter valid port number";
                }

                break;

            case nameof(IpAddress):
                if (!correctIp)
                {
                    _connectButton.IsEnabled = false;
                    return $"Enter IP address";
                }

                break;
        }

        // Connect is re-enabled only when both fields pass; for example port "502" with an empty
        // address leaves it disabled, because correctIp is false.
        if (correctIpAndPort && correctIp)
        {
            _connectButton.IsEnabled = true;
        }

        return null;
    }
}
