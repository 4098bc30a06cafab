using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public partial class DeviceGroupTextAndTextBlockSignalView : UserControl
{
    public DeviceGroupTextAndTextBlockSignalView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
