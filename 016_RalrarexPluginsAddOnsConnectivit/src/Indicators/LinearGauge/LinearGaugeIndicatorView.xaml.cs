namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.LinearGauge;

/// <summary>
/// Interaction logic for LinearGaugeIndicatorView.xaml
/// </summary>
public partial class LinearGaugeIndicatorView
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public LinearGaugeIndicatorView()
    {
        // Builds MainGrid from XAML; this view has no further code-behind logic.
        this.InitializeComponent();
    }
}
