using System.Windows.Controls;

namespace Ralrarex.Visuals.ChartArea.Types;

/// <summary>
/// A chart area: its chart with title, toolbar, axis labels, legend and Y axis settings.
/// </summary>
public partial class BarOverTimeChartAreaView : UserControl
{
    public BarOverTimeChartAreaView()
    {
        InitializeComponent();
    }
}
