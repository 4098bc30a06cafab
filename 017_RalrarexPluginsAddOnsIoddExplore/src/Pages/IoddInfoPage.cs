/*
 * Info page for IoddEntryViewModel items that takes everything else, including its display name,
 * from InfoPageBase.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Pages
{
    public class IoddInfoPage : InfoPageBase
    {
        public IoddInfoPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override bool IsAssociatedWithItem(IItemModelContainer item) => item is IoddEntryViewModel;
    }
}
