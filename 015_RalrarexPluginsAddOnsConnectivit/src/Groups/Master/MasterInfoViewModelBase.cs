/*
 * Adds identity fields and an editable device name to the connection manager base. The name edit
 * box saves through the name service. The service's rename event writes the new name back into the
 * box when it concerns the shown device, so a rename made anywhere shows up here. The
 * subscriptions made in the constructor are removed in Dispose.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.Names;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using IDevice = Ralrarex.Common.Devices.IDevice;
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master;

public abstract class MasterInfoViewModelBase : ConnectionManagerViewModelBase
{
    protected readonly ICoreServices _coreServices;
    private string _firmwareVersion;
    private string _serialNumber;

    protected MasterInfoViewModelBase(IDeviceManager deviceManager, ICoreServices coreServices, IItemSelectorNavigator itemSelectorNavigator)
        : base(deviceManager, itemSelectorNavigator)
    {
        _coreServices = coreServices;
        _coreServices.NameService.RenameEvent += NameService_RenameEvent;

        // Confirmed input from the box goes to SaveName, after the validator has checked it.
        NameVm = new EditBoxViewModel
        {
            InputConfirmationCallback = SaveName,
            InputValidator = new StringNotEmptyInputValidator()
        };
    }

    public EditBoxViewModel NameVm { get; }

    public override string DisplayName => "Device";

    public string SerialNumber
    {
        get => _serialNumber;
        set => Set(ref _serialNumber, value);
    }

    public string FirmwareVersion
    {
        get => _firmwareVersion;
        set => Set(ref _firmwareVersion, value);
    }

    public override void Dispose()
    {
        NameVm?.Dispose();
        _coreServices.NameService.RenameEvent -= NameService_RenameEvent;
        base.Dispose();
    }

    private void NameService_RenameEvent(object sender, RenameEventArgs e)
    {
        //Bind name changes and use the Device UniqueId for that.
        if (CurrentItem?.ItemModel is not IDevice device)
        {
            return;
        }

        // Matched by UniqueId. A null or empty new name shows the identity name instead.
        if (device.Identity.UniqueId == e.Id)
        {
            NameVm.SetText(string.IsNullOrEmpty(e.Name) ? device.Identity.Name : e.Name, false);
        }
    }

    private void SaveName(string name)
    {
        if (CurrentItem?.ItemModel is IDevice device)
        {
            _coreServices.NameService.Rename(device, name);
        }

        // Refreshes all bindings, even when no device is shown.
        Refresh();
    }
}
