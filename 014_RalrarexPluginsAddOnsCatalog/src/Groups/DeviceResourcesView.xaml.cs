/*
 * WPF user control code-behind whose constructor only loads the layout declared in XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups;

public partial class DeviceResourcesView : UserControl
{
    public DeviceResourcesView()
    {
        InitializeComponent();
    }
}
