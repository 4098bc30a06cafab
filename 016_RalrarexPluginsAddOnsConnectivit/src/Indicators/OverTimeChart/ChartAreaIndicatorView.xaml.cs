/*
 * Partial WPF user control whose constructor loads its XAML-declared content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart;

public partial class ChartAreaIndicatorView : UserControl
{
    public ChartAreaIndicatorView() => InitializeComponent();
}
