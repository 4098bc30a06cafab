/*
 * WPF user control code-behind with no logic; constructing it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public partial class DeviceDocBusyIndicatorView : UserControl
{
    public DeviceDocBusyIndicatorView()
    {
        InitializeComponent();
    }
}
