/*
 * WPF user control code-behind whose constructor only loads the layout declared in its paired
 * XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.TwoColumnState;

/// <summary>
/// Interaction logic for DeviceGroupTwoColumnStateIndicatorView.xaml
/// </summary>
public partial class DeviceGroupTwoColumnStateIndicatorView : UserControl
{
    public DeviceGroupTwoColumnStateIndicatorView()
    {
        // Named XAML elements are unset until this call builds them.
        InitializeComponent();
    }
}
