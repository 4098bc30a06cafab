/*
 * Code-behind for the custom image indicator view, which loads its markup on construction.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomImage;

public partial class CustomImageIndicatorView {
    public CustomImageIndicatorView()
    {
        InitializeComponent();
    }
}
