/*
 * Info page for IO-Link master items; it is associated only when the item container itself is an
 * IoLinkMasterViewModel, with the rest coming from InfoPageBase.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class MasterInfoPage : InfoPageBase
    {
        public MasterInfoPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            return item is IoLinkMasterViewModel;
        }
    }
}
