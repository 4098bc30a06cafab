/*
 * Code-behind of the labelled combo box of predefined values; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public partial class DeviceGroupTextAndComboBoxWithPredefinedValuesView : UserControl
{
    public DeviceGroupTextAndComboBoxWithPredefinedValuesView()
    {
        InitializeComponent();
    }
}
