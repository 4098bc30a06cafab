namespace Ralrarex.Plugins.Sensors.CleverLevel.Controls;

/// <summary>
/// Interaction logic for SensorStatusView.xaml
/// </summary>
public partial class SensorStatusView
{
    public SensorStatusView()
    {
        // Loads this control's markup; without it the view renders nothing, and x:Class must name
        // this class.
        InitializeComponent();
    }
}
