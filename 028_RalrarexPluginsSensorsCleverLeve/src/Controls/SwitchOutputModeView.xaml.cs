namespace Ralrarex.Plugins.Sensors.CleverLevel.Controls;

/// <summary>
/// Interaction logic for SwitchOutputModeView.xaml
/// </summary>
public partial class SwitchOutputModeView
{
    public SwitchOutputModeView()
    {
        // Builds the view from its markup, which must name this class in its x:Class attribute.
        InitializeComponent();
    }
}
