/*
 * Device panel for an IO-Link master on the master connection topology document. On top of the
 * base connection handling, it adds serial number, firmware version and an editable name, plus
 * actions for authentication, IP settings and opening the web interface. UpdateCurrentItem fills
 * the identity fields and the name from the name service. Initialize, which the base reruns on
 * every state change, decides from the device state, its extensions and its connection type which
 * actions are offered. Two dialogs are kept in fields so they can be closed from outside: the
 * authentication dialog on each Initialize, and the IP settings dialog when the device is removed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration.JsonIoLinkMaster;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Protocols.Dcp;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Master.Authentication;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using IDevice = Ralrarex.Common.Devices.IDevice;
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master;

public class MasterInfoViewModel : MasterInfoViewModelBase
{
    private readonly IAuthenticationCredentialService _authenticationCredentialService;
    private readonly IDcpHandler _dcpHandler;
    private readonly IProcessRunner _processRunner;
    private DialogViewModel _dialogAuthenticationVm;
    private DialogViewModel _ipSettingDialog;
    private bool _ipSettingsEnabled;
    private bool _isAuthenticationVisible;
    /// <summary>
    /// Last master seen; OpenWebInterface reads it, and it is only replaced by another
    /// IIoLinkMaster item.
    /// </summary>
    private IIoLinkMaster _master;
    private bool _webInterfaceEnabled;

    public MasterInfoViewModel(IDeviceManager deviceManager, ICoreServices coreServices, IAuthenticationCredentialService authenticationCredentialService, IItemSelectorNavigator itemSelectorNavigator, IDcpHandler dcpHandler, IProcessRunner processRunner)
        : base(deviceManager, coreServices, itemSelectorNavigator)
    {
        _authenticationCredentialService = authenticationCredentialService;
        _dcpHandler = dcpHandler;
        // A second DeviceRemoved subscription besides the base one; this one only closes an open
        // IP settings dialog when the shown master is removed.
        _deviceManager.DeviceRemoved += DeviceManager_DeviceRemoved;
        _processRunner = processRunner;
    }

    public bool IsAuthenticationVisible
    {
        get => _isAuthenticationVisible;
        set => Set(ref _isAuthenticationVisible, value);
    }

    /// <summary>
    /// True only for an online IO-Link master that has at least one IAuthenticationBehavior
    /// extension.
    /// </summary>
    private bool CanConfigureUserAuthentication =>
        Device is IIoLinkMaster
        {
            State: IoLinkMasterState.Online
        } device && device.Extensions.AnyOfType<IAuthenticationBehavior>();

    public bool IpSettingsEnabled
    {
        get => _ipSettingsEnabled;
        set => Set(ref _ipSettingsEnabled, value);
    }

    public bool WebInterfaceEnabled
    {
        get => _webInterfaceEnabled;
        set => Set(ref _webInterfaceEnabled, value);
    }

    public override void Dispose()
    {
        base.Dispose();
        _deviceManager.DeviceRemoved -= DeviceManager_DeviceRemoved;
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Association depends only on the document type; the item itself is not checked.
        return doc is MasterConnectionTopologyDocViewModel;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        if (CurrentItem?.ItemModel is IIoLinkMaster master)
        {
            _master = master;
            var masterInfo = _master.Identity as IoLinkMasterIdentity;
            SerialNumber = masterInfo?.MasterInfo.SerialNumber;
            FirmwareVersion = masterInfo?.MasterInfo.Version;

            // The identity name becomes the edit box default, while the shown text comes from the
            // name service, which may hold a name set by the user.
            NameVm.DefaultText = masterInfo?.Name;
            NameVm.SetText(_coreServices.NameService.GetName(_master), false);

            WebInterfaceEnabled = CanConfigurePortMode(item);
        }
    }

    public async Task SetAuthentication()
    {
        // Passing CloseAuthenticationDialog lets the settings view model close its own dialog.
        var authenticationVm = new ConnectionAuthenticationSettingsViewModel(Device as IIoLinkMaster, _deviceManager, _coreServices.WindowManager, _authenticationCredentialService, CloseAuthenticationDialog);

        _dialogAuthenticationVm = new DialogViewModel("Authentication", authenticationVm, DialogSize.Large, DefaultButtons.YesAndNo);

        await _coreServices.WindowManager.ShowDialogAsync(_dialogAuthenticationVm);
    }

    public void CloseAuthenticationDialog()
    {
        // The close task is not awaited; nothing happens when no dialog was opened.
        _dialogAuthenticationVm?.TryCloseAsync();
    }

    public async Task SetIpAddress()
    {
        // Only IP-address connection parameters open the dialog; other connection kinds do
        // nothing.
        if (Device.ConnectionParameters is IpAddressConnectionParameters ipAddress)
        {
            var parameterVm = new ProfinetConnectionParameterViewModel(Device, ipAddress, _deviceManager, _coreServices.WindowManager, _dcpHandler);
            // Kept so DeviceManager_DeviceRemoved can close it if the master disappears while it
            // is open.
            _ipSettingDialog = new DialogViewModel("IP settings of " + ((IDevice)Device).Identity.Name, parameterVm, DialogSize.Large, DefaultButtons.YesAndNo);
            await _coreServices.WindowManager.ShowDialogAsync(_ipSettingDialog);
        }
    }

    public void OpenWebInterface()
    {
        if (_master?.ConnectionParameters is IpAddressConnectionParameters ipAddress)
        {
            _processRunner.RunProcess("http://" + ipAddress.IpAddress);
        }
    }

    protected override void Initialize()
    {
        // The base runs first, so the connection flags are set before the extra flags here.
        base.Initialize();

        IsAuthenticationVisible = CanConfigureUserAuthentication;
        // A null device gives false, because a null connection type never equals Ethernet.
        IpSettingsEnabled = Device?.ConnectionParameters.ConnectionType == ConnectionType.Ethernet;

        //Close the dialog after we reconnected.
        _dialogAuthenticationVm?.TryCloseAsync(true);
    }

    private void DeviceManager_DeviceRemoved(object sender, DeviceRemovedEventArgs e)
    {
        // The IP settings dialog is closed and forgotten only when the removed device is the shown
        // one and a dialog is open.
        if (e.Device == null || e.Device != Device)
        {
            return;
        }

        if (_ipSettingDialog == null)
        {
            return;
        }

        _ipSettingDialog.TryCloseAsync();
        _ipSettingDialog = null;
    }

    /// <summary>
    /// Web interface availability depends on whether the first port's API supports port mode
    /// configuration. A master without ports, or a non-master item, gives false.
    /// </summary>
    private bool CanConfigurePortMode(IItemModelContainer item)
    {
        if (item.ItemModel is IIoLinkMaster master)
        {
            var firstPort = master.Ports.FirstOrDefault();

            return firstPort?.PortApi is ICanConfigurePortMode;
        }
        else
        {
            return false;
        }
    }
}
