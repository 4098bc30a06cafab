/*
 * Row model for the device selection dialog. It shows a discovered CANopen device's identity
 * fields as text, with culture-invariant numbers and "0x"-prefixed hex identifiers. It also holds
 * an IsSelected flag whose change notification drives the dialog's count, button state and
 * select-all logic.
 */
using System.Globalization;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public class DiscoveredDeviceViewModel : PropertyChangedBase
{
    private bool _isSelected;

    public DiscoveredDeviceViewModel(DiscoveredCanOpenDevice device)
    {
        Device = device;
    }

    public DiscoveredCanOpenDevice Device { get; }

    public string NodeId => Device.NodeId.ToString(CultureInfo.InvariantCulture);
    public string VendorId => "0x" + Device.DeviceInfo.VendorId.ToHexString(32);
    public string ProductCode => "0x" + Device.DeviceInfo.ProductCode.ToHexString(32);
    public string DeviceName => Device.DeviceInfo.DeviceName;
    public string SerialNumber => Device.DeviceInfo.SerialNumber.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Set raises PropertyChanged only when the value actually changes.
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }
}
