/*
 * Code-behind for a WPF user control that just initializes its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class ItemSelectorView : UserControl
{
    public ItemSelectorView()
    {
        InitializeComponent();
    }
}
