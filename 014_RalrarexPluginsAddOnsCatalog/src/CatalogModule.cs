using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Catalog;

/// <summary>
/// Module that puts the product catalog tree into the item selector. It keeps the catalog manager
/// and the new-products provider so the tree builder can be created later.
/// </summary>
public class CatalogModule : ModuleWithItemSelectorBase
{
    private readonly IEventAggregator _eventAggregator;
    private readonly INewCatalogProductsProvider _newCatalogProductsProvider;

    public override string ModuleDisplayName { get; } = "Product Catalog";
    public override string ModuleId { get; } = "CATALOG";

    /// <summary>
    /// Marked essential, so the module counts as required whenever the plugin's license profile
    /// allows it.
    /// </summary>
    public override bool IsEssentialModule { get; } = true;

    /// <summary>
    ///     Default constructor.
    /// </summary>
    /// <param name="rm">An instance of <see cref="IResourceManager"/> used to retrieve module icons.</param>
    /// <param name="catalogManager">CatalogManager providing access to the product catalog.</param>
    /// <param name="eventAggregator">The CAL framework event aggregator.</param>
    /// <param name="newCatalogProductsProvider">Provider of new catalog products provider.</param>
    public CatalogModule(IResourceManager rm, ICatalogManager catalogManager, IEventAggregator eventAggregator, INewCatalogProductsProvider newCatalogProductsProvider)
    {
        _eventAggregator = eventAggregator;
        _newCatalogProductsProvider = newCatalogProductsProvider;
        CatalogManager = catalogManager;
        // The "CatalogPlugin" key must match the dictionary key registered in
        // CatalogPlugin.GetResources, or the icon lookup finds nothing.
        ModuleIcon = rm.GetResource<IconSource>("CatalogPlugin", "Icon_Catalog");
    }

    public ICatalogManager CatalogManager { get; }

    public override int SortingIndex { get; }

    /// <summary>
    /// The builder is created here rather than in the constructor. It subscribes to catalog changes
    /// and may build the tree at once.
    /// </summary>
    public override void OnInitializeItemSelector()
    {
        ItemSelectorBuilder = new ItemSelectorBuilder(CatalogManager, _eventAggregator, _newCatalogProductsProvider);
    }
}
