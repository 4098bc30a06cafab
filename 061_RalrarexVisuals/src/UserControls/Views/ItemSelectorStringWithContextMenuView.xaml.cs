/*
 * Code-behind for a WPF user control; its constructor just loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class ItemSelectorStringWithContextMenuView : UserControl
{
    public ItemSelectorStringWithContextMenuView()
    {
        InitializeComponent();
    }
}
