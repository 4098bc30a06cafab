/*
 * WPF user control with no logic beyond loading its XAML-declared layout in the constructor.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart;

public partial class ChartIndicatorView : UserControl {
    public ChartIndicatorView() {
        InitializeComponent();
    }
}
