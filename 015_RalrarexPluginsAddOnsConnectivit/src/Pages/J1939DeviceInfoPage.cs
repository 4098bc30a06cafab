/*
 * Info page for J1939 device items; it is associated only when the item container itself is a
 * J1939DeviceViewModel, with all other behaviour coming from InfoPageBase.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class J1939DeviceInfoPage : InfoPageBase
    {
        public J1939DeviceInfoPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            return item is J1939DeviceViewModel;
        }
    }
}
