/*
 * WPF user control code-behind; construction just loads the matching XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public partial class DeviceSelectionView : UserControl
{
    public DeviceSelectionView()
    {
        InitializeComponent();
    }
}
