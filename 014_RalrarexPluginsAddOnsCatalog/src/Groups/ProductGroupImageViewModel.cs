/*
 * Shows the image of the selected product group in an "Info" group attached to category
 * selections. The image is loaded on the first read of Image, through a Lazy created anew for each
 * tree-node item.
 */
using System;
using Ralrarex.Common.Utils;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using System.Windows.Media.Imaging;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups
{
    public class ProductGroupImageViewModel : GroupContentViewModelBase
    {
        private readonly ICatalogManager _catalogManager;
        private Lazy<BitmapImage> _image;

        public override string DisplayName => "Info";
        public override int SortingIndex => 0;
        public BitmapImage Image => _image.Value;

        public ProductGroupImageViewModel(ICatalogManager catalogManager)
        {
            _catalogManager = catalogManager;
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return item is SelectorCategoryViewModel;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // Items whose model is not a tree node, including a null item, keep the previous Lazy
            // and its image.
            if (item?.ItemModel is TreeNode treeNode)
            {
                // The lambda captures treeNode, so the image path is resolved from the catalog
                // only when the view reads Image.
                _image = new Lazy<BitmapImage>(() => _catalogManager.Catalog.GetGroupImagePath(treeNode.ProductGroup).TryLoadImage());
                NotifyOfPropertyChange(nameof(Image));
            }
        }
    }
}
