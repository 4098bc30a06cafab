/*
 * Code-behind for a WPF user control that only initializes its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class ItemSelectorStringView : UserControl
{
    public ItemSelectorStringView()
    {
        InitializeComponent();
    }
}
