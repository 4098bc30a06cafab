using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;

/// <summary>
/// Interaction logic for MeasurementValueView.xaml
/// </summary>
public partial class MeasurementValueView : UserControl
{
    public MeasurementValueView()
    {
        // Loads the layout from markup; without it the view shows nothing.
        InitializeComponent();
    }
}
