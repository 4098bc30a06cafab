/*
 * Code-behind for a WPF user control; constructing it only runs InitializeComponent to build its
 * XAML layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ProductPicture;

public partial class ProductPictureIndicatorView : UserControl
{
    public ProductPictureIndicatorView() => InitializeComponent();
}
