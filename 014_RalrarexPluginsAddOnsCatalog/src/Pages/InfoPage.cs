/*
 * Info page titled "Info" for selector root nodes, which covers both the catalog root and the
 * new-products root.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Catalog.Pages;

public class InfoPage : InfoPageBase
{
    public InfoPage(ICoreServices coreServices)
        : base(coreServices)
    {
    }

    public override string PageDisplayName => "Info";

    public override bool IsAssociatedWithItem(IItemModelContainer item)
    {
        return item is SelectorRootViewModel;
    }
}
