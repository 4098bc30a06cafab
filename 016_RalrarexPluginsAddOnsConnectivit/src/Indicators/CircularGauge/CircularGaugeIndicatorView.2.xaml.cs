/*
 * Code-behind for the circular gauge view; its constructor only loads the view's markup.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CircularGauge;

public partial class CircularGaugeIndicatorView {
    public CircularGaugeIndicatorView()
    {
        InitializeComponent();
    }
}
