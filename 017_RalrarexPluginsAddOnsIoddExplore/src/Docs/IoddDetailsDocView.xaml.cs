/*
 * Code-behind for a WPF user control; construction only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs;

public partial class IoddDetailsDocView : UserControl
{
    public IoddDetailsDocView()
    {
        InitializeComponent();
    }
}
