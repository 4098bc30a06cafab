/*
 * Code-behind whose constructor builds this WPF user control from its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.FlexCom;

public partial class FlexComDeviceRawDataDocView : UserControl
{
    public FlexComDeviceRawDataDocView()
    {
        InitializeComponent();
    }
}
