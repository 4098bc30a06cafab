using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents.HexadecimalElements;

public partial class DeviceGroupHexTextBoxView : UserControl
{
    public DeviceGroupHexTextBoxView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
