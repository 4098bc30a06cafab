/*
 * "All devices" page with sort index 1, tied to the manage-connections tree item.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class ManageConnectionsPage : AddPageBase
    {
        public ManageConnectionsPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override int SortingIndex => 1;

        public override string PageDisplayName => "All devices";

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            return item is ManageConnectionsViewModel;
        }

        public override bool IsDefaultForItem(IItemModelContainer item)
        {
            // Returns true for every item passed, whatever its type; whether the page appears at
            // all is decided by IsAssociatedWithItem.
            return true;
        }
    }
}
