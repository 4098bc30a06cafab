using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.DeviceState;

/// <summary>
///     Interaction logic for DeviceStateView.xaml
/// </summary>
public partial class DeviceStateView : UserControl
{
    public DeviceStateView()
    {
        // Builds the control tree from DeviceStateView.xaml; keep this first.
        this.InitializeComponent();
    }
}
