namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts;

/// <summary>
/// Interaction logic for MechanicalChartView.xaml.
/// </summary>
public partial class MechanicalChartView
{
    public MechanicalChartView()
    {
        // Loads and applies the markup from MechanicalChartView.xaml to this control.
        InitializeComponent();
    }
}
