/*
 * Provides the port number or name and the mode description of the selected IO-Link sensor or port
 * for the port info document. GetView returns null, so this group supplies data but no view of its
 * own.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups;

public sealed class PortInfoViewModel : GroupContentViewModelBase
{
    public PortInfoViewModel()
    {
        // The only sorting value set in this group's own code; it is -1.
        SortingIndex = -1;
    }

    public override string DisplayName => "Port Info";

    public string? PortDisplayText { get; private set; }
    public string? PortMode { get; private set; }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is PortInfoDocViewModel;
    }

    public override object? GetView(object? context = null)
    {
        return null;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // A sensor shows its port's number, a port shows its own name; any other item leaves the
        // previous texts unchanged.
        if (item?.ItemModel is IIoLinkSensor sensor)
        {
            PortDisplayText = sensor.Port.PortNumber.ToString();
            PortMode = EnumUtils.GetDescription(sensor.Port.Mode)!;
        }
        else if (item?.ItemModel is IIoLinkPort port)
        {
            PortDisplayText = port.PortName;
            PortMode = EnumUtils.GetDescription(port.Mode)!;
        }

        // The properties have private setters without notifications, so Refresh tells bindings
        // that all properties changed.
        Refresh();
    }
}
