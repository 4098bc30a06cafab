/*
 * WPF user control defined by its XAML markup; the code-behind adds no behavior.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <inheritdoc cref="ComponentsContainerBaseView" />
/// <inheritdoc cref="System.Windows.Controls.UserControl" />
public partial class DeviceGroupComponentsContainerBaseView : UserControl
{
    public DeviceGroupComponentsContainerBaseView()
    {
        // Named elements declared in the markup stay null until this call has run.
        InitializeComponent();
    }
}
