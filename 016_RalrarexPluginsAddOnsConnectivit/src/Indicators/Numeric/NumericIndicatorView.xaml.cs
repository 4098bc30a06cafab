namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Numeric;

/// <summary>
/// Interaction logic for NumericIndicatorView.xaml
/// </summary>
public partial class NumericIndicatorView
{
    /// <summary>
    /// Builds MainGrid and DisplayedValueTextBlock from XAML; no further code-behind logic.
    /// </summary>
    public NumericIndicatorView()
    {
        this.InitializeComponent();
    }
}
