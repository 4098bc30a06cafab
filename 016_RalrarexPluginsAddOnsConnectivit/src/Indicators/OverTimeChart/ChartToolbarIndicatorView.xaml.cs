/*
 * Code-behind adds no behaviour; the control's content comes entirely from its XAML, built when
 * InitializeComponent runs.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart;

public partial class ChartToolbarIndicatorView : UserControl {
    public ChartToolbarIndicatorView() {
        InitializeComponent();
    }
}
