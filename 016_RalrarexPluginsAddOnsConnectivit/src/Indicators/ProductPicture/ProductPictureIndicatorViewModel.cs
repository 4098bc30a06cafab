/*
 * View model for a tile that shows a product image: the picture is taken once, at construction,
 * from the tile's content source, and later source value changes leave it untouched.
 */
using System.ComponentModel;
using Autofac;
using Autofac.Core;
using Ralrarex.Common;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using DevExpress.Xpf.LayoutControl;
using Newtonsoft;
using Newtonsoft.Json;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Media.Imaging.BitmapImage;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ProductPicture
{
    [Indicator(typeof(IProductPicture), true)]
    [DisplayName("Product image indicator")]
    public class ProductPictureIndicatorViewModel : IndicatorViewModel<string, ProductPictureIndicatorConfigurationViewModel>
    {
        public ProductPictureIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // Image is null unless the source is an ICustomContentSource whose DefaultValue is an
            // ImageSource; neither conversion throws.
            this.Image = (parameters.TileContentSource as ICustomContentSource)?.DefaultValue as System.Windows.Media.ImageSource;
        }

        public System.Windows.Media.ImageSource? Image { get; }

        protected override void OnSourceValueChanged(bool valueChanged) { }
    }
}
