/*
 * Code-behind of a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups;

public partial class CatalogInfoView : UserControl
{
    public CatalogInfoView()
    {
        InitializeComponent();
    }
}
