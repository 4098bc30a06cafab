/*
 * Code-behind for a WPF user control that just loads its XAML content.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class ItemSelectorIconStringView : UserControl
{
    public ItemSelectorIconStringView()
    {
        InitializeComponent();
    }
}
