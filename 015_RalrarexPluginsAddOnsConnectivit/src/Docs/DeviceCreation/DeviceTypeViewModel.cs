/*
 * Backs one device type entry in the device creation UI. It exposes the factory's description and
 * driver state, and whether search or connect-by-parameters is possible. Connecting and searching
 * both go through the shared IDeviceSearchHandler: the private CreateDevice runs the chosen
 * operation, navigates to the connected device and publishes SingleDeviceConnectedEvent, and
 * reports any exception as an error notification. Button enablement and the search tooltip are
 * recomputed on each read from the handler's IsBusy, the DCP handler's capture devices and the
 * Ethernet connection history, and this class turns those handlers' change events into its own
 * property notifications. The parameters editor is chosen once at construction, and Dispose
 * detaches from both handlers.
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
using Ralrarex.Common.Logging;
using Ralrarex.Common.Protocols.Dcp;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;

[UsedImplicitly]
public class DeviceTypeViewModel : PropertyChangedBase, IDisposable
{
    public const string SearchDefaultToolTip = "Find and connect devices of this type";
    public const string SearchFromHistoryAvailableToolTip = "Find and connect devices from connection history";

    public const string SearchNotAvailableToolTip =
        "Automatic search not available. Please connect device using specific parameters. Refer to the user manual for more information.";

    public const string SearchNotAvailableDueToMissingDriverToolTip =
        "Connection not available. Please install required device drivers.";

    private static readonly ILogger Logger = Logger<DeviceTypeViewModel>.Create();
    private readonly ICoreServices _coreServices;
    private readonly IEnumerable<ICustomConnectionParametersViewModel> _customConnectionParametersViewModels;
    private readonly IDcpHandler _dcpHandler;
    private readonly IDeviceFactory _deviceFactory;
    private readonly IDeviceSearchHandler _deviceSearchHandler;
    private readonly IEthernetHistoryConnectionHandler _ethernetHistoryConnectionHandler;

    private readonly IHelpTipService _helpTipService;
    private readonly IConnectionHistoryService _historyStorageService;
    private readonly ILinkService _linkService;
    private readonly IItemSelectorNavigator _navigator;
    private readonly IProcessRunner _processRunner;
    private bool _creationParametersVisible;
    private Action<IHavePopup> _helpTipAction;

    public DeviceTypeViewModel(
        ICoreServices coreServices,
        IConnectionHistoryService historyStorageService,
        IDeviceFactory deviceFactory,
        bool setCreationParameters,
        IDeviceSearchHandler deviceSearchHandler,
        IDeviceConnectionParameters parameters,
        IEnumerable<ICustomConnectionParametersViewModel> customConnectionParametersViewModels,
        ILinkService linkService,
        IItemSelectorNavigator navigator,
        IDcpHandler dcpHandler,
        IEthernetHistoryConnectionHandler ethernetHistoryConnectionHandler,
        IHelpTipService helpTipService,
        IProcessRunner processRunner)
    {
        _deviceFactory = deviceFactory;
        _coreServices = coreServices;
        _customConnectionParametersViewModels = customConnectionParametersViewModels;
        _linkService = linkService;
        _navigator = navigator;
        _dcpHandler = dcpHandler;
        _helpTipService = helpTipService;
        _ethernetHistoryConnectionHandler = ethernetHistoryConnectionHandler;
        _processRunner = processRunner;
        _historyStorageService = historyStorageService;
        _deviceSearchHandler = deviceSearchHandler;

        // Must run before CreateViewModelForCreationParameters, because _helpTipAction is handed
        // to every parameters view model built there; when the help id is not valid the action
        // stays null and editors get no help action.
        CreateHelpTip();

        ConnectionParameters = CreateViewModelForCreationParameters(parameters, setCreationParameters);
        // These subscriptions to shared handler instances are removed only in Dispose; until then
        // the handlers hold a reference to this instance through the delegates.
        _deviceSearchHandler.PropertyChanged += DeviceSearchHandlerPropertyChanged;
        _dcpHandler.PropertyChanged += DcpHandlerPropertyChanged;
    }

    /// <summary>
    /// Only the parameters editor is built here, with setCreationParameters true; services,
    /// handlers and the factory stay null, so Dispose skips the handlers and the custom view model
    /// lookup falls through via its null-conditional call, while members reading the factory or
    /// handlers need an instance from the full constructor.
    /// </summary>
    public DeviceTypeViewModel(IDeviceConnectionParameters parameters)
    {
        ConnectionParameters = CreateViewModelForCreationParameters(parameters, true);
    }

    public bool ConnectButtonIsEnabled => !_deviceSearchHandler.IsBusy;

    /// <summary>
    /// Search is enabled only when no operation is running and CanSearch allows it for this factory
    /// type.
    /// </summary>
    public bool SearchButtonIsEnabled => !_deviceSearchHandler.IsBusy && CanSearch();

    public string SearchButtonToolTip => GetSearchButtonToolTip();

    public string Vendor => _deviceFactory.Description.Vendor;

    public string DisplayName => _deviceFactory.Description.DisplayName;

    public string ToolTip => _deviceFactory.Description.AdditionalInfo;
    /// <summary>
    /// Empty string when the factory needs no search driver.
    /// </summary>
    public string ToolTipLink => _deviceFactory is IRequireSearchDriver searchDriver ? searchDriver.DriverSource : string.Empty;

    public bool RequiresDriver => _deviceFactory is IRequireSearchDriver;

    /// <summary>
    /// True for factories without a driver requirement; otherwise reflects IsDriverInstalled,
    /// evaluated again on every read.
    /// </summary>
    public bool DriverInstalled =>
        !RequiresDriver || (_deviceFactory is IRequireSearchDriver requireDriver && requireDriver.IsDriverInstalled());

    public bool CreationParametersVisible
    {
        get => _creationParametersVisible;

        set
        {
            _creationParametersVisible = value;
            // The backing field is also set without notification inside
            // CreateViewModelForCreationParameters during construction.
            NotifyOfPropertyChange(nameof(CreationParametersVisible));
        }
    }

    public IDeviceCreationParametersViewModel ConnectionParameters { get; set; }

    public bool CanDiscover => _deviceFactory is IDiscoverableDevice && DriverInstalled;
    /// <summary>
    /// Calls GetDefaultParameters on every read; a null result means the factory offers no manual
    /// parameters.
    /// </summary>
    public bool CanConnectByParameters => _deviceFactory.GetDefaultParameters() != null;

    /// <summary>
    /// Queried on every read, keyed by the factory's full type name, the same key
    /// IpAddressAndPortConnectionParameterViewModel matches against in the history.
    /// </summary>
    private bool HasHistoryConnections =>
        _ethernetHistoryConnectionHandler.GetHistoryConnections(_deviceFactory.GetType().FullName).Count > 0;


    public void Dispose()
    {
        if (_deviceSearchHandler != null)
        {
            _deviceSearchHandler.PropertyChanged -= DeviceSearchHandlerPropertyChanged;
        }

        if (_dcpHandler != null)
        {
            _dcpHandler.PropertyChanged -= DcpHandlerPropertyChanged;
        }
    }

    public async Task OpenDeviceCreationDialog()
    {
        // Lets editors that support it refresh their values before the dialog shows them.
        if (ConnectionParameters is ICanRefreshParameters refreshParameters)
        {
            refreshParameters.ReloadParameters();
        }

        var viewModel = new ConnectionDialogViewModel(_coreServices.ResourceManager, _deviceFactory,
            ConnectionParameters);

        var dialog =
            new DialogViewModel(viewModel.DialogHeader, viewModel, DialogSize.Large, DefaultButtons.OkAndCancel);

        var result = await _coreServices.WindowManager.ShowDialogAsync(dialog);

        // ShowDialogAsync yields a nullable bool; only true proceeds, so false and null both
        // cancel.
        if (result == true)
        {
            await CreateDevice();
        }
    }

    public async Task CreateDevice()
    {
        // The device gets the clone, not the parameters object the editor keeps writing into.
        var clonedParameters = ConnectionParameters.Parameters.Clone() as IDeviceConnectionParameters;

        await CreateDevice(_deviceFactory, clonedParameters, false);
    }

    public async Task SearchDevicesByType()
    {
        // Null parameters with search set; the search handler works from the factory alone.
        await CreateDevice(_deviceFactory, null, true);
    }

    public async Task OpenDriverDownloadDialog()
    {
        if (_deviceFactory is not IRequireSearchDriver driver)
        {
            return;
        }

        // A relative or malformed DriverSource makes the Uri constructor throw before any dialog
        // opens, and the exception propagates to the caller.
        var uri = new Uri(driver.DriverSource);

        var message =
            $"This will open a link to where you can download a recent driver for the {DisplayName}.\nDo you want to continue to '{uri}'? ";
        var dialog = new DialogViewModel("Opening link for driver download", message);

        var result = await _coreServices.WindowManager.ShowDialogAsync(dialog);

        if (result == true)
        {
            // The driver source is run only after the user confirms the dialog with true.
            _processRunner.RunProcess(driver.DriverSource);
        }
    }

    /// <summary>
    /// Mirrors CanSearch branch for branch so the tooltip explains the button state; for example an
    /// Ethernet factory with no capture devices but two history entries gives CanSearch true and
    /// the history tooltip. The Ethernet check comes first, so a factory that is also
    /// driver-requiring never reaches the driver branch.
    /// </summary>
    private string GetSearchButtonToolTip()
    {
        if (_deviceFactory is IEthernetDeviceFactory)
        {
            if (_dcpHandler.HasCaptureDevices)
            {
                return SearchDefaultToolTip;
            }

            if (!HasHistoryConnections)
            {
                return SearchNotAvailableToolTip;
            }

            return SearchFromHistoryAvailableToolTip;
        }

        if (_deviceFactory is IRequireSearchDriver requireDriver)
        {
            if (!requireDriver.IsDriverInstalled())
            {
                return SearchNotAvailableDueToMissingDriverToolTip;
            }

            return SearchDefaultToolTip;
        }

        return SearchDefaultToolTip;
    }

    private bool CanSearch()
    {
        if (_deviceFactory is IEthernetDeviceFactory)
        {
            // Search works either through live capture devices or by reusing connection history
            // entries for this factory.
            return _dcpHandler.HasCaptureDevices || HasHistoryConnections;
        }


        if (_deviceFactory is IRequireSearchDriver requireDriver)
        {
            return requireDriver.IsDriverInstalled();
        }

        return true;
    }

    private void CreateHelpTip()
    {
        if (_helpTipService.IsHelpSourceValid(_deviceFactory.Description.HelpId))
        {
            // The lambda reads HelpId again at each call rather than capturing its value.
            _helpTipAction = popupControl =>
            {
                _helpTipService.Show(_deviceFactory.Description.HelpId, popupControl);
            };
        }
    }

    private void DcpHandlerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only Ethernet factories depend on HasCaptureDevices, so other types skip the
        // notifications.
        if (e.PropertyName == nameof(IDcpHandler.HasCaptureDevices) && _deviceFactory is IEthernetDeviceFactory)
        {
            NotifyOfPropertyChange(nameof(SearchButtonIsEnabled));
            NotifyOfPropertyChange(nameof(SearchButtonToolTip));
        }
    }

    private void DeviceSearchHandlerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IDeviceSearchHandler.IsBusy))
        {
            NotifyOfPropertyChange(nameof(ConnectButtonIsEnabled));
            NotifyOfPropertyChange(nameof(SearchButtonIsEnabled));
            NotifyOfPropertyChange(nameof(SearchButtonToolTip));
        }
    }

    private async Task CreateDevice(IDeviceFactory deviceFactory, IDeviceConnectionParameters parameters, bool search)
    {
        try
        {
            if (search)
            {
                // The task is started before notifying, so bindings re-read IsBusy while the
                // search is running rather than after it ends.
                var searchAndConnectTask = _deviceSearchHandler.SearchDevices(deviceFactory);
                NotifyOfPropertyChange(nameof(ConnectButtonIsEnabled));
                NotifyOfPropertyChange(nameof(SearchButtonIsEnabled));
                var result = await searchAndConnectTask;

                // Navigation and the event happen only for a single connected device; with zero or
                // several the method just finishes.
                if (result.ConnectedDevicesParameters.IsSingle())
                {
                    await _navigator.NavigateToConnectedDevice(result.ConnectedDevicesParameters.First());
                    await _coreServices.EventAggregator.PublishOnCurrentThreadAsync(
                        new SingleDeviceConnectedEvent(result.ConnectedDevicesParameters.First()));
                }
            }
            else
            {
                var connectTask = _deviceSearchHandler.ConnectDevice(deviceFactory, parameters);
                NotifyOfPropertyChange(nameof(ConnectButtonIsEnabled));
                NotifyOfPropertyChange(nameof(SearchButtonIsEnabled));
                await connectTask;

                // Navigates with the same cloned parameters that were passed to ConnectDevice.
                await _navigator.NavigateToConnectedDevice(parameters);
                await _coreServices.EventAggregator.PublishOnCurrentThreadAsync(
                    new SingleDeviceConnectedEvent(parameters));
            }
        }
        catch (Exception e)
        {
            // Every exception from connecting, navigating or publishing lands here; it is logged
            // and shown as a notification, not rethrown, so the caller's task completes normally.
            Logger.Error(e, "Error creating device");
            _coreServices.NotificationService.NotifyError("Error connecting device",
                $"Couldn't connect device of type {deviceFactory.Description.DisplayName}.");
        }
        finally
        {
            // Runs after success or failure so the connect button re-reads IsBusy.
            NotifyOfPropertyChange(nameof(ConnectButtonIsEnabled));
        }
    }

    private IDeviceCreationParametersViewModel CreateViewModelForCreationParameters(
        IDeviceConnectionParameters parameters, bool setCreationParameters)
    {
        // Visibility is turned on only for explicit parameters; otherwise the field keeps its
        // default of false.
        if (setCreationParameters)
        {
            _creationParametersVisible = true;
        }

        ICustomConnectionParametersViewModel
            customViewModel;

        // Type patterns are tested top to bottom and the first match wins. With
        // setCreationParameters true the editor is seeded with the given object; with false the IP
        // editors start from history and factory defaults and the COM editors from the factory
        // alone.
        switch (parameters)
        {
            case IpAddressAndPortConnectionParameters ipAddressAndPortConnectionParameters:
                return setCreationParameters
                    ? new IpAddressAndPortConnectionParameterViewModel(
                        _linkService,
                        ipAddressAndPortConnectionParameters,
                        _deviceFactory,
                        _helpTipAction)
                    : new IpAddressAndPortConnectionParameterViewModel(_linkService, _historyStorageService,
                        _deviceFactory, _helpTipAction);
            case IpAddressConnectionParameters ipAddressConnectionParameters:
                return setCreationParameters
                    ? new IpAddressConnectionParameterViewModel(_linkService, ipAddressConnectionParameters,
                        _deviceFactory,
                        _helpTipAction)
                    : new IpAddressConnectionParameterViewModel(_linkService, _historyStorageService,
                        _deviceFactory, _helpTipAction);
            case UsbComPortParameters comPortParameters:
                return setCreationParameters
                    ? new ComPortConnectionParameterViewModel(_linkService, comPortParameters, _deviceFactory,
                        _helpTipAction)
                    : new ComPortConnectionParameterViewModel(_linkService, _deviceFactory, _helpTipAction);
            case ComPortAndBaudrateConnectionParameters comPortAndBaudrateParameters:
                return setCreationParameters
                    ? new ComPortAndBaudrateConnectionParameterViewModel(_linkService, comPortAndBaudrateParameters,
                        _deviceFactory, _helpTipAction)
                    : new ComPortAndBaudrateConnectionParameterViewModel(_linkService, _deviceFactory,
                        _helpTipAction);
            default:
                // The null-conditional call treats a null list as no match.
                customViewModel =
                    _customConnectionParametersViewModels?.FirstOrDefault(c =>
                        c.ValidFor(parameters));
                if (customViewModel != null)
                {
                    return customViewModel;
                }

                // Without any editor the parameters are hidden, even if the flag turned them on
                // above.
                _creationParametersVisible = false;
                return new EmptyConnectionParameterViewModel(parameters);
        }
    }
}
