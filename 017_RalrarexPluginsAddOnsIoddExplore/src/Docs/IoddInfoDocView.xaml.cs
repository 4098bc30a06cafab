/*
 * Code-behind for a WPF user control; its constructor just loads the XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs;

public partial class IoddInfoDocView : UserControl
{
    public IoddInfoDocView()
    {
        InitializeComponent();
    }
}
