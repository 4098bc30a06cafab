/*
 * Connection group view model that takes its device manager and navigator wiring from the base
 * class, shows the title "Connection Info", and attaches only to SdlConnectionTopologyDocViewModel
 * or FlexDirectUsbInterfaceDocViewModel documents.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;
using Ralrarex.Common.Devices;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master;

public class ConnectionManagerViewModel : ConnectionManagerViewModelBase
{
    public ConnectionManagerViewModel(IDeviceManager deviceManager, IItemSelectorNavigator itemSelectorNavigator)
        : base(deviceManager, itemSelectorNavigator)
    {
    }

    public override string DisplayName
    {
        get { return "Connection Info"; }
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // The item argument is ignored, so association depends only on the document's runtime
        // type, and the type checks also match subclasses of either type.
        return doc is SdlConnectionTopologyDocViewModel || doc is FlexDirectUsbInterfaceDocViewModel;
    }
}
