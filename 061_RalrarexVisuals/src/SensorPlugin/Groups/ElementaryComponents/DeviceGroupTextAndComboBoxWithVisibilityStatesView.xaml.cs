using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public partial class DeviceGroupTextAndComboBoxWithVisibilityStatesView : UserControl
{
    public DeviceGroupTextAndComboBoxWithVisibilityStatesView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
