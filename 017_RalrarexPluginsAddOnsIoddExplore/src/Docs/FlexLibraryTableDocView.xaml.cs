/*
 * Code-behind for a WPF user control; the constructor loads its XAML layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs;

public partial class FlexLibraryTableDocView : UserControl
{
    public FlexLibraryTableDocView()
    {
        InitializeComponent();
    }
}
