/*
 * Info page for items whose container is itself a HistoryItem. The test looks at the container,
 * not at its ItemModel, and a null item yields false.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class HistoryInfoPage : InfoPageBase
    {
        public HistoryInfoPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
			return item is HistoryItem;
        }
    }
}
