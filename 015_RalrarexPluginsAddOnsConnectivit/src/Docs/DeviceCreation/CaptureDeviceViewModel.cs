/*
 * Wraps one SharpPcap capture device for a selectable list; its identifiers and display texts are
 * fixed at construction, and only the selection flag can change afterwards.
 */
using Caliburn.Micro;
using SharpPcap;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;

public class CaptureDeviceViewModel : PropertyChangedBase
{
    private bool _isSelected;

    public CaptureDeviceViewModel(bool isSelected, string itemId, string displayText, string toolTip, ICaptureDevice device)
    {
        IsSelected  = isSelected;
        ItemId      = itemId;
        DisplayText = displayText;
        ToolTip     = toolTip;
        Device      = device;
    }

    public string ItemId { get; }
    public string DisplayText { get; }
    public string ToolTip { get; }
    public ICaptureDevice Device { get; }

    public bool IsSelected
    {
        get => _isSelected;
        // Caliburn.Micro's Set raises PropertyChanged only when the new value differs from the
        // stored one.
        set => Set(ref _isSelected, value);
    }
}
