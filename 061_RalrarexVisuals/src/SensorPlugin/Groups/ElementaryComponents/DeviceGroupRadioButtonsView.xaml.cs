/*
 * User control code-behind with no logic of its own; InitializeComponent builds the control from
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public partial class DeviceGroupRadioButtonsView : UserControl {
    public DeviceGroupRadioButtonsView() {
        InitializeComponent();
    }
}
