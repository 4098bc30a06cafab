/*
 * Provides the address-settings group shown in J1939 device topology documents. UpdateCurrentItem
 * remembers the selected J1939 device and shows its current address as "0x" plus two hex digits.
 * It also seeds a shared LongUiParameter with that address for an editable hex box and rebuilds
 * the default and range boxes from the device's model. CommandAddress later reads the same
 * parameter, checks that it fits in a byte, and runs the address command on a background task
 * through the device's channel manager. Progress goes to the notification service and failures to
 * a dialog. UpdateCurrentItem must have run with a J1939 device first, because _device is set only
 * there.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Device.Parameters;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public class CommandAddressViewModel(
    IJ1939DeviceManager j1939DeviceManager,
    ICoreServices coreService,
    IDeviceModelManager deviceModelManager) : GroupContentViewModelBase
{
    private readonly ICoreServices _coreService = coreService;
    private readonly IDeviceModelManager _deviceModelManager = deviceModelManager;
    private readonly IJ1939DeviceManager _j1939DeviceManager = j1939DeviceManager;
    /// <summary>
    /// One parameter object is kept for the life of the view model. Each selection overwrites its
    /// Value and wraps it in a new hex box, and CommandAddress sends whatever the user edited
    /// there.
    /// </summary>
    private readonly LongUiParameter _newAddressParameter = new(null);

    private string _currentAddress;
    private HexBoxViewModel _defaultAddressHexBoxViewModel;
    private IJ1939Device _device;
    private HexBoxViewModel _hexBoxViewModel;
    private HexBoxViewModel _highestAddressHexBoxViewModel;
    private HexBoxViewModel _lowestAddressHexBoxViewModel;
    private string _newDeviceAddress;
    private bool _rangeSectionVisible;

    public override int SortingIndex { get; protected set; } = 3;

    public HexBoxViewModel HexBoxViewModel
    {
        get => _hexBoxViewModel;
        set => Set(ref _hexBoxViewModel, value);
    }

    public HexBoxViewModel DefaultAddressHexBoxViewModel
    {
        get => _defaultAddressHexBoxViewModel;
        set => Set(ref _defaultAddressHexBoxViewModel, value);
    }

    public HexBoxViewModel LowestAddressHexBoxViewModel
    {
        get => _lowestAddressHexBoxViewModel;
        set => Set(ref _lowestAddressHexBoxViewModel, value);
    }

    public HexBoxViewModel HighestAddressHexBoxViewModel
    {
        get => _highestAddressHexBoxViewModel;
        set => Set(ref _highestAddressHexBoxViewModel, value);
    }

    public string NewDeviceAddress
    {
        get => _newDeviceAddress;
        set => Set(ref _newDeviceAddress, value);
    }

    public string CurrentAddress
    {
        get => _currentAddress;
        set => Set(ref _currentAddress, value);
    }

    public bool RangeSectionVisible
    {
        get => _rangeSectionVisible;
        set => Set(ref _rangeSectionVisible, value);
    }

    public override string DisplayName => "Address settings";

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
        doc is J1939DeviceTopologyDocViewModel;

    /// <summary>
    /// If the item is not a J1939 device, the previously selected device stays in use; with no
    /// earlier device, only the current item is taken and the address fields stay as they are.
    /// </summary>
    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        if (item.ItemModel is IJ1939Device sensor)
        {
            _device = sensor;
        }
        else if (_device == null)
        {
            base.UpdateCurrentItem(item);
            return;
        }

        // Two hex digits with padding, so address 5 gives "0x05" and 171 gives "0xAB". The new and
        // current address texts start out equal.
        NewDeviceAddress = "0x" + _device.Configuration.Address.ToString("X2");
        CurrentAddress = "0x" + _device.Configuration.Address.ToString("X2");
        _newAddressParameter.Value = _device.Configuration.Address;
        // A fresh HexBoxViewModel is built on each selection around the same parameter object, so
        // the setter raises a change notification even when the address is unchanged.
        HexBoxViewModel = new HexBoxViewModel(_newAddressParameter);
        UpdateAddressParameters();
        base.UpdateCurrentItem(item);
    }

    public async Task CommandAddress()
    {
        try
        {
            // Value is a long, so 256 is rejected here with the message below. A negative value
            // passes this check, but Convert.ToByte then throws OverflowException, which the same
            // catch turns into the dialog.
            if (_newAddressParameter.Value > byte.MaxValue)
            {
                throw new Exception("Given address number is to large");
            }

            var address = Convert.ToByte(_newAddressParameter.Value);
            // The task is created cold and started explicitly, so the channel-manager call runs on
            // the default scheduler rather than the caller's thread.
            var task = new Task(() => _j1939DeviceManager.GetChannelManagerForDevice(_device)
                .CommandAddressToDevice(_device, address));
            task.Start();

            // The notification service receives the running task itself. The await below rethrows
            // any exception from the command into the catch block.
            _coreService.NotificationService.Notify(task, new TaskOptions("Commanding address",
                "Commanding new address to SAE J1939 device. Device will be reconnected with new address"));

            await task;
        }
        catch (Exception ex)
        {
            await _coreService.WindowManager.ShowDialogAsync(new DialogViewModel("Commanding address failed",
                "Could not command a news address to SAE J1939 device: " + ex.Message));
        }
    }

    private void UpdateAddressParameters()
    {
        // All three boxes are cleared first, so a device model that lacks one of the parameters
        // does not leave the previous device's box on screen.
        DefaultAddressHexBoxViewModel = null;
        LowestAddressHexBoxViewModel = null;
        HighestAddressHexBoxViewModel = null;

        var deviceModel = _deviceModelManager.GetDeviceModelFor(_device);
        // With no device model, all three boxes stay null and the range section is hidden.
        if (deviceModel == null)
        {
            RangeSectionVisible = false;

            return;
        }

        if (deviceModel.HasParameter<IJ1939DefaultAddressParameter>())
        {
            DefaultAddressHexBoxViewModel =
                new HexBoxViewModel(deviceModel.GetParameter<IJ1939DefaultAddressParameter>());
        }

        if (deviceModel.HasParameter<IJ1939AddressRangeStartParameter>())
        {
            LowestAddressHexBoxViewModel =
                new HexBoxViewModel(deviceModel.GetParameter<IJ1939AddressRangeStartParameter>());
        }

        if (deviceModel.HasParameter<IJ1939AddressRangeEndParameter>())
        {
            HighestAddressHexBoxViewModel =
                new HexBoxViewModel(deviceModel.GetParameter<IJ1939AddressRangeEndParameter>());
        }

        // The section shows if at least one box exists; for example, a model with only a default
        // address shows the section with just that box.
        RangeSectionVisible = DefaultAddressHexBoxViewModel != null || LowestAddressHexBoxViewModel != null ||
                              HighestAddressHexBoxViewModel != null;
    }
}
