using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane.MeasurementValue;

/// <summary>
/// Interaction logic for MeasurementValueView.xaml
/// </summary>
public partial class MeasurementValueView : UserControl
{
    public MeasurementValueView()
    {
        // Loads MeasurementValueView.xaml; without this call the view shows nothing.
        InitializeComponent();
    }
}
