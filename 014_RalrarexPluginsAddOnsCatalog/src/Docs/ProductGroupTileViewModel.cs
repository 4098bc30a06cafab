/*
 * Clickable tile for a product group that shows a caption and an image. The image is loaded from
 * its path on the first read of Image and reused after that.
 */
using Ralrarex.Common.Utils;
using System;
using System.Windows.Media.Imaging;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs
{
    public class ProductGroupTileViewModel
    {
        private readonly Lazy<BitmapImage> _image;
        private readonly Action _navigateAction;

        public ProductGroupTileViewModel(string text, string imagePath, Action navigateAction)
        {
            Text = text;
            _image = new Lazy<BitmapImage>(() => Bitmap.TryLoadImage(imagePath));
            _navigateAction = navigateAction;
        }

        public string Text { get; }

        public BitmapImage Image => _image.Value;

        public void OnClick()
        {
            _navigateAction();
        }
    }
}
