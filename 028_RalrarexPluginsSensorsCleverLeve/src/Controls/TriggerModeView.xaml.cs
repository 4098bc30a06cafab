namespace Ralrarex.Plugins.Sensors.CleverLevel.Controls;

/// <summary>
/// Interaction logic for TriggerModeView.xaml
/// </summary>
public partial class TriggerModeView
{
    public TriggerModeView()
    {
        // Loads the markup on creation; renaming this class also requires changing the x:Class
        // attribute.
        InitializeComponent();
    }
}
