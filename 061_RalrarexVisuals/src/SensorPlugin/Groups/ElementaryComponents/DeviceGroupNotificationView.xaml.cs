/*
 * WPF user control code-behind; the constructor only loads the companion XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public partial class DeviceGroupNotificationView : UserControl {
    public DeviceGroupNotificationView() {
        InitializeComponent();
    }
}
