/*
 * Defines an info page tied to Flex description entries in the selector;
 * FlexLibraryTableDocViewModel in turn associates itself with this page.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Pages
{
    public class FddInfoPage : InfoPageBase
    {
        public FddInfoPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override bool IsAssociatedWithItem(IItemModelContainer item) => item is FddEntryViewModel;
    }
}
