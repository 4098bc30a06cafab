/*
 * Code-behind for a WPF user control whose constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class ItemSelectorTwoStringsView : UserControl
{
    public ItemSelectorTwoStringsView()
    {
        InitializeComponent();
    }
}
