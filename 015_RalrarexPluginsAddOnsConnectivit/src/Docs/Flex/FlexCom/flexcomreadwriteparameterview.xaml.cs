/*
 * Code-behind for a WPF user control; construction loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.FlexCom;

public partial class FlexComReadWriteParameterView : UserControl
{
    public FlexComReadWriteParameterView()
    {
        InitializeComponent();
    }
}
