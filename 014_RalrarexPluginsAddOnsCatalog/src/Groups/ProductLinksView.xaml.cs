/*
 * Code-behind for a WPF user control; the constructor builds its XAML-defined visual content.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups;

public partial class ProductLinksView : UserControl
{
    public ProductLinksView()
    {
        InitializeComponent();
    }
}
