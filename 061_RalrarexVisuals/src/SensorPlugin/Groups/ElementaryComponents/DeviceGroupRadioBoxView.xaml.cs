/*
 * Code-behind for a WPF user control whose constructor just applies its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public partial class DeviceGroupRadioBoxView : UserControl {
    public DeviceGroupRadioBoxView() {
        InitializeComponent();
    }
}
