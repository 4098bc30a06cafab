/*
 * Holds one product for display: its name, family, article number, the feature strings the feature
 * builder makes for it, and its image from the current catalog. An optional async navigate action
 * makes the tile clickable; whether it is present sets the cursor, and OnClick awaits it.
 */
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs
{
    public class DeviceFeaturesViewModel : PropertyChangedBase
    {
        private readonly Func<Task> _navigateAction;
        private string _articleNumber;
        private string _family;
        private string _name;
        private ImageSource _productImage;

        /// <summary>
        /// Filled once in the constructor, in the order the builder yields the strings, and never
        /// cleared afterwards.
        /// </summary>
        public ObservableCollection<string> Features { get; } = new ObservableCollection<string>();

        public DeviceFeaturesViewModel(ProductInfo entry, ICatalogManager catalogManager, IFeatureBuilder featureBuilder, Func<Task> navigateAction = null)
        {
            Name = entry.Name;
            Family = entry.GetFamily();
            ArticleNumber = entry.GetArticleNumber();

            foreach (var assetName in featureBuilder.Build(entry))
            {
                Features.Add(assetName);
            }

            // With no catalog loaded, the image stays null.
            ProductImage = catalogManager.Catalog?.GetProductImage(entry);

            _navigateAction = navigateAction;
            // Fixed at construction: a hand cursor only when there is something to navigate to.
            MouseCursor = _navigateAction == null ? Cursors.Arrow : Cursors.Hand;
        }

        public Cursor MouseCursor { get; }

        public string Name
        {
            get => _name;
            set => Set(ref _name, value);
        }

        public string Family
        {
            get => _family;
            set => Set(ref _family, value);
        }

        public string ArticleNumber
        {
            get => _articleNumber;
            set => Set(ref _articleNumber, value);
        }

        public ImageSource ProductImage
        {
            get => _productImage;
            set => Set(ref _productImage, value);
        }

        public async Task OnClick()
        {
            // A tile built without an action ignores clicks.
            if (_navigateAction != null)
            {
                await _navigateAction();
            }
        }
    }
}
