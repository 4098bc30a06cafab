/*
 * WPF user control code-behind whose constructor only initializes the XAML-declared layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups;

public partial class ProductGroupImageView : UserControl
{
    public ProductGroupImageView()
    {
        InitializeComponent();
    }
}
