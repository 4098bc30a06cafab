/*
 * WPF user control defined by its XAML; the code-behind only loads that markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <inheritdoc cref="DeviceGrpComboBoxView" />
public partial class DeviceGroupComboBoxView : UserControl
{
    public DeviceGroupComboBoxView()
    {
        InitializeComponent();
    }
}
