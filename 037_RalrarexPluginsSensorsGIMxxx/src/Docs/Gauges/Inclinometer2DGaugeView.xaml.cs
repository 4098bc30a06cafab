using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Docs.Gauges;

/// <summary>
/// Interaction logic for Inclinometer2DGaugeView.xaml
/// </summary>
public partial class Inclinometer2DGaugeView : UserControl
{
    public Inclinometer2DGaugeView()
    {
        // Loads the paired XAML, which declares no child elements.
        InitializeComponent();
    }
}
