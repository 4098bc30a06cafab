/*
 * Code-behind that only builds the element tree defined in this view's XAML when the view is
 * constructed.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Numeric;

/// <summary>
/// Interaction logic for NumericIndicatorCommonConfigurationView.xaml
/// </summary>
public partial class NumericIndicatorCommonConfigurationView
{
    public NumericIndicatorCommonConfigurationView()
    {
        // Generated elements are created and named fields assigned here.
        this.InitializeComponent();
    }
}
