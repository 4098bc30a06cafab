/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups;

public partial class IoddFileView : UserControl
{
    public IoddFileView()
    {
        InitializeComponent();
    }
}
