/*
 * WPF user control code-behind whose only work is loading its XAML-defined layout on construction.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master;

/// <summary>Interaction logic for ConnectionManagerView.xaml.</summary>
public partial class ConnectionManagerView : UserControl
{
    public ConnectionManagerView()
    {
        InitializeComponent();
    }
}
