using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

/// <summary>
/// Interaction logic for DeviceVariantsView.xaml
/// </summary>
public partial class DeviceVariantsView : UserControl
{
    public DeviceVariantsView()
    {
        // Loads the layout from DeviceVariantsView.xaml; named elements stay null until this runs.
        InitializeComponent();
    }
}
