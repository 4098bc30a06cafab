/*
 * Code-behind for a window whose content is defined entirely in XAML.
 */
using System.Windows;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views;

public partial class TestIoddSelectorView : Window
{
    public TestIoddSelectorView()
    {
        InitializeComponent();
    }
}
