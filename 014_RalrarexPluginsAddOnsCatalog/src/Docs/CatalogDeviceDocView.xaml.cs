/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Catalog.Docs;

public partial class CatalogDeviceDocView : UserControl
{
    public CatalogDeviceDocView()
    {
        InitializeComponent();
    }
}
