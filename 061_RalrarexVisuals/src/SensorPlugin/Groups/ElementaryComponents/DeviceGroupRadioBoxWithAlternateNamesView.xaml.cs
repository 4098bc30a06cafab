using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public partial class DeviceGroupRadioBoxWithAlternateNamesView : UserControl
{
    public DeviceGroupRadioBoxWithAlternateNamesView()
    {
        // Loads the paired XAML; its bindings read the view model in the DataContext.
        InitializeComponent();
    }
}
