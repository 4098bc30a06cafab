/*
 * A WPF user control whose only logic is loading its XAML-declared content.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;

public partial class FlexDeviceRawDataDocView : UserControl
{
    public FlexDeviceRawDataDocView()
    {
        InitializeComponent();
    }
}
