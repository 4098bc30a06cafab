/*
 * WPF user control with no code-behind logic; its look comes only from its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <inheritdoc cref="ButtonView" />
public partial class DeviceGroupButtonView : UserControl
{
    public DeviceGroupButtonView()
    {
        InitializeComponent();
    }
}
