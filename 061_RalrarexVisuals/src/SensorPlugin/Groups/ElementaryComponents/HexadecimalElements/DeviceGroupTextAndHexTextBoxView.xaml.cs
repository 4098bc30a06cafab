using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents.HexadecimalElements;

public partial class DeviceGroupTextAndHexTextBoxView : UserControl
{
    public DeviceGroupTextAndHexTextBoxView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
