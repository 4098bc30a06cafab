/*
 * WPF user control code-behind whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public partial class DeviceEmergencyView : UserControl
{
    public DeviceEmergencyView()
    {
        InitializeComponent();
    }
}
