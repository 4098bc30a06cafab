/*
 * WPF user control whose whole layout lives in its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <inheritdoc cref="BusyIndicatorView" />
public partial class DeviceGroupBusyIndicatorView : UserControl
{
    public DeviceGroupBusyIndicatorView()
    {
        // Loads that markup and builds the control's visual tree.
        InitializeComponent();
    }
}
