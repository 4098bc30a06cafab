/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent for its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class ItemSelectorStringButtonView : UserControl
{
    public ItemSelectorStringButtonView()
    {
        InitializeComponent();
    }
}
