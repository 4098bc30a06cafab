/*
 * Info page for items whose model is an IO-Link port; a null item is dereferenced directly and
 * throws.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class PortInfoPage : InfoPageBase
    {
        public PortInfoPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            return item.ItemModel is IoLinkPort;
        }
    }
}
