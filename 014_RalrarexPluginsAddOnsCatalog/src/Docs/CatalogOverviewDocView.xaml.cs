/*
 * Code-behind of a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs;

public partial class CatalogOverviewDocView : UserControl
{
    public CatalogOverviewDocView()
    {
        InitializeComponent();
    }
}
