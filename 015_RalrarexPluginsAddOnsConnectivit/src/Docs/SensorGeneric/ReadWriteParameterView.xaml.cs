/*
 * Code-behind of a WPF user control; its constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;
public partial class ReadWriteParameterView : UserControl
{
    public ReadWriteParameterView()
    {
        InitializeComponent();
    }
}
