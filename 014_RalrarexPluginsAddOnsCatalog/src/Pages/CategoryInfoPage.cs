/*
 * Info page titled "Product Category" that claims only category nodes of the catalog selector;
 * Installer registers it through the IPage assembly scan.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Catalog.Pages;

public class CategoryInfoPage : InfoPageBase
{
    public CategoryInfoPage(ICoreServices coreServices)
        : base(coreServices)
    {
    }

    public override string PageDisplayName => "Product Category";

    public override bool IsAssociatedWithItem(IItemModelContainer item)
    {
        return item is SelectorCategoryViewModel;
    }
}
