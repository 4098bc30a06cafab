/*
 * WPF user control code-behind with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public partial class DeviceSyncView : UserControl
{
    public DeviceSyncView()
    {
        InitializeComponent();
    }
}
