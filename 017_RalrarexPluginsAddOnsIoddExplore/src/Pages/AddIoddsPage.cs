/*
 * Add page titled "Import IODDs", tied only to AddIoddsViewModel items; all other behaviour comes
 * from AddPageBase and the core services handed to it.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Pages
{
    public class AddIoddsPage : AddPageBase
    {
        public AddIoddsPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override string PageDisplayName => "Import IODDs";

        public override bool IsAssociatedWithItem(IItemModelContainer item) => item is AddIoddsViewModel;
    }
}
