/*
 * Builds and maintains the product selector shown by the catalog module. It turns the installed
 * catalog's product-group hierarchy into a TreeNode/TreeLeaf tree, then into selector view models
 * under a catalog root, plus a separate new-products root when the provider reports new products.
 * Until a catalog is available, the selector shows only a loading placeholder. On every
 * InstalledCatalogChanged event it lets the new-products provider compare the old and new
 * catalogs, rebuilds, and then selects either the new-products root or the catalog root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

public class ItemSelectorBuilder : ItemSelectorBuilderBase
{
    public const string NewProductsNodeName = "New Products";
    public const string CatalogNodeName = "Supported Lorsavo devices";

    private const string SearchWatermarkText = "Search for name or article number ...";
    private const string LoadingCatalogText = "Loading catalog ...";
    private readonly ICatalogManager _catalogManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly INewCatalogProductsProvider _newCatalogProductsProvider;
    private SelectorRootViewModel _newProductsRoot;
    private SelectorRootViewModel _selectorRoot;

    public ItemSelectorBuilder(ICatalogManager catalogManager, IEventAggregator eventAggregator, INewCatalogProductsProvider newCatalogProductsProvider)
    {
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _newCatalogProductsProvider = newCatalogProductsProvider;
        _catalogManager = catalogManager ?? throw new ArgumentNullException(nameof(catalogManager));

        ItemSelector = new ItemSelectorViewModel(eventAggregator, SearchWatermarkText);
        // Placeholder shown until the first build; BuildTree removes it through ClearItems.
        ItemSelector.AddRootItem(new ItemSelectorStringViewModel(null, LoadingCatalogText, false, true));

        // We want to show the filter for the dropdown
        ItemSelector.ShowFilterBox = true;

        // If the catalog is already available, just load all products
        if (catalogManager.Catalog != null)
        {
            BuildCatalog();
            ItemSelector.SelectItem(GetDefaultItem());
        }

        // Wait for catalog updates
        catalogManager.InstalledCatalogChanged += CatalogManager_InstalledCatalogChanged;
    }

    public override IItemSelectorItemViewModel GetDefaultItem()
    {
        return _selectorRoot;
    }

    private void CatalogManager_InstalledCatalogChanged(object sender, CatalogChangedEventArgs e)
    {
        // Must run before BuildCatalog, since AddNewProducts reads HasNewProducts and
        // NewProductIds from the provider.
        _newCatalogProductsProvider.CreateNewProducts(e.OldCatalog, e.NewCatalog);

        BuildCatalog();

        // A null old catalog means a first install rather than an update, so the catalog root is
        // selected even if products count as new.
        IItemSelectorItemViewModel defaultItem = HasNewProducts(e.OldCatalog) ? _newProductsRoot : GetDefaultItem();

        ItemSelector.SelectItem(defaultItem);
    }

    private bool HasNewProducts(IInstalledCatalog oldCatalog)
    {
        return oldCatalog != null && _newCatalogProductsProvider.HasNewProducts && _newProductsRoot != null;
    }

    private void BuildCatalog()
    {
        // Locking the shared event aggregator instance keeps a build from the constructor and one
        // from the change event from interleaving.
        lock (_eventAggregator)
        {
            if (_catalogManager.Catalog != null)
            {
                BuildTree(_catalogManager.Catalog);
            }
        }
    }

    /// <summary>
    /// Build the tree view component from catalog.
    /// </summary>
    /// <param name="catalog">Parsed catalog.</param>
    private void BuildTree(IInstalledCatalog catalog)
    {
        var tree = BuildTree(catalog.CatalogStructure.ProductGroups);

        if (tree == null)
        {
            return;
        }

        ItemSelector.ClearItems();

        _selectorRoot = new SelectorRootViewModel(null, CatalogNodeName, true);

        var children = tree.ToList();
        foreach (TreeNode node in children.OfType<TreeNode>())
        {
            // Top-level groups with no product anywhere below them are left out of the root.
            if (node.HasLeaves())
            {
                _selectorRoot.AddChild(new SelectorCategoryViewModel(node));
            }
        }

        foreach (TreeLeaf node in children.OfType<TreeLeaf>())
        {
            _selectorRoot.AddChild(new SelectorEntryViewModel(node.Item));
        }

        // Runs before the catalog root is added, so the new-products root is added first, and
        // after the root is filled, so NewProductsModel can search it.
        AddNewProducts();

        ItemSelector.AddRootItem(_selectorRoot);
    }

    private void AddNewProducts()
    {
        if (_newCatalogProductsProvider.HasNewProducts)
        {
            IList<int> ids = _newCatalogProductsProvider.NewProductIds;
            var infos = _catalogManager.Catalog.CatalogStructure.GetProductInfos().ToList();

            _newProductsRoot = new SelectorRootViewModel(new NewProductsModel(ids, infos, _selectorRoot), NewProductsNodeName, true);
            ItemSelector.AddRootItem(_newProductsRoot);
        }
    }

    /// <summary>
    /// Recursively turns product groups into TreeNodes; a node's child list holds its subgroup
    /// nodes, then its products from ProductInfos, then from ProductInfosV16. For example, group A
    /// with subgroup B and products p1 and p2, where only p1 has a Path, gives A.Children = [B,
    /// leaf p1].
    /// </summary>
    private List<ITreeElement> BuildTree(List<ProductGroup> groups, TreeNode parent = null)
    {
        var returnValue = new List<ITreeElement>();
        if (parent != null)
        {
            // The returned list is the same instance as parent.Children, so leaves the caller
            // appends to it also appear under the parent.
            parent.Children = returnValue;
        }

        foreach (ProductGroup productGroup in groups)
        {
            var productNode = new TreeNode(productGroup);
            returnValue.Add(productNode);

            var leaves = new List<ITreeElement>();
            if (productGroup.ProductGroups != null)
            {
                leaves = BuildTree(productGroup.ProductGroups, productNode);
                productNode.Children = leaves;
            }

            if (productGroup.ProductInfos != null)
            {
                BuildTreeElements(leaves, productNode, productGroup.ProductInfos);
            }

            if (productGroup.ProductInfosV16 != null)
            {
                BuildTreeElements(leaves, productNode, productGroup.ProductInfosV16);
            }
        }

        return returnValue;
    }

    private static void BuildTreeElements(List<ITreeElement> products, TreeNode node, List<ProductInfo> productInfos)
    {
        // A node with neither subgroups nor products keeps Children null; products without a Path
        // get no leaf.
        node.Children = products;
        foreach (ProductInfo productInfo in productInfos)
        {
            if (productInfo.Path != null)
            {
                var leaf = new TreeLeaf(productInfo);
                products.Add(leaf);
            }
        }
    }
}
