/*
 * Reuses the category overview document with its base behavior and dependencies unchanged, only
 * renaming it to the product overview and tying it to the info page instead.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Plugins.AddOns.Catalog.Pages;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs
{
    public class CatalogOverviewDocViewModel : CategoryOverviewDocViewModel
    {
        public CatalogOverviewDocViewModel(IItemSelectorNavigator navigator, ICatalogManager catalogManager, IFeatureBuilder featureBuilder)
            : base(navigator, catalogManager, featureBuilder)
        {
            DisplayName = "Product Overview";
        }

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is InfoPage;
    }
}
