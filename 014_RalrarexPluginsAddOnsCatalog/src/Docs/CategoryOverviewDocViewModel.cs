/*
 * Fills a category overview document with two sets of tiles for the item currently selected in the
 * item selector. If the selected item's model is a NewProductsModel, it makes one product tile for
 * each entry of that model's product-to-node map. Otherwise it walks the item's children, turning
 * tree nodes into group tiles and product infos into product tiles. Every tile gets a click action
 * that sends the shared navigator to the matching node or child. Both tile lists are replaced
 * whole, and a change notification is raised for each so bound views refresh.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;
using Ralrarex.Plugins.AddOns.Catalog.Pages;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs
{
    public class CategoryOverviewDocViewModel : DocViewModelBase
    {
        private readonly ICatalogManager _catalogManager;
        private readonly IFeatureBuilder _featureBuilder;
        private readonly IItemSelectorNavigator _navigator;

        public CategoryOverviewDocViewModel(IItemSelectorNavigator navigator, ICatalogManager catalogManager, IFeatureBuilder featureBuilder)
        {
            _catalogManager = catalogManager;
            _featureBuilder = featureBuilder;
            _navigator = navigator;
            DisplayName = "";
        }

        public IEnumerable<DeviceFeaturesViewModel> Tiles { get; private set; }

        public IEnumerable<ProductGroupTileViewModel> GroupTiles { get; private set; }

        /// <summary>
        /// Only CategoryInfoPage items are tied to this document.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is CategoryInfoPage;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // The base update still runs, but for any other item type the tiles from the previous
            // item stay as they were.
            if (!(item is IItemSelectorItemViewModel viewModel))
            {
                return;
            }

            if (viewModel.ItemModel is NewProductsModel newProductsModel)
            {
                BuildNewProductTiles(newProductsModel);
            }
            else
            {
                BuildTiles(viewModel.Children);
            }
        }

        private void BuildNewProductTiles(NewProductsModel newProductsModel)
        {
            var tiles = new List<DeviceFeaturesViewModel>();
            var products = new List<ProductGroupTileViewModel>();

            AddNewProductTiles(newProductsModel, tiles);

            // In the new-products view the group tile list is always empty, which clears any group
            // tiles left from a previously shown category.
            GroupTiles = products;
            Tiles = tiles;

            NotifyOfPropertyChange("GroupTiles");
            NotifyOfPropertyChange("Tiles");
        }

        private void AddNewProductTiles(NewProductsModel newProductsModel, List<DeviceFeaturesViewModel> tiles)
        {
            // Each key is the product shown on a tile, and its value is what NavigateTo receives
            // on click. The foreach variable is fresh for each iteration, so each lambda navigates
            // to its own node.
            foreach (var product in newProductsModel.NewProductsToNodes)
            {
                tiles.Add(new DeviceFeaturesViewModel(
                    product.Key,
                    _catalogManager,
                    _featureBuilder,
                    () => _navigator.NavigateTo(product.Value)));
            }
        }

        private void BuildTiles(BindableCollection<IItemSelectorItemViewModel> children)
        {
            var tiles = new List<DeviceFeaturesViewModel>();
            var products = new List<ProductGroupTileViewModel>();

            // When children is null both lists stay empty, so the view ends up with no tiles at
            // all.
            AddTiles(products, tiles, children);

            GroupTiles = products;
            Tiles = tiles;

            NotifyOfPropertyChange("GroupTiles");
            NotifyOfPropertyChange("Tiles");
        }

        private void AddTiles(List<ProductGroupTileViewModel> groupTiles, List<DeviceFeaturesViewModel> tiles, BindableCollection<IItemSelectorItemViewModel> children)
        {
            if (children == null)
            {
                return;
            }

            // Children keep their order, and a child whose model is neither a TreeNode nor a
            // ProductInfo gets no tile.
            foreach (var child in children)
            {
                if (child.ItemModel is TreeNode node)
                {
                    var title = node.ProductGroup.Name;
                    var imagePath = _catalogManager.Catalog.GetGroupImagePath(node.ProductGroup);

                    groupTiles.Add(new ProductGroupTileViewModel(
                        title,
                        imagePath,
                        () => _navigator.NavigateTo(child)));
                }
                else if (child.ItemModel is ProductInfo entry)
                {
                    tiles.Add(new DeviceFeaturesViewModel(
                        entry,
                        _catalogManager,
                        _featureBuilder,
                        () => _navigator.NavigateTo(child)));
                }
            }
        }
    }
}
