using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Docs.Gauges;

/// <summary>
/// Interaction logic for Inclinometer1DGaugeView.xaml
/// </summary>
public partial class Inclinometer1DGaugeView : UserControl
{
    public Inclinometer1DGaugeView()
    {
        // Loads the paired XAML, which declares no child elements.
        InitializeComponent();
    }
}
