/*
 * A WPF control built from its packaged XAML layout.
 */
namespace Ralrarex.Plugins.AddOns.Catalog.Docs;

using System.Windows.Controls;

public class ProductGroupTileView : UserControl
{
    /// <summary>
    /// Set on first load so repeat calls return early.
    /// </summary>
    private bool _contentLoaded;

    public ProductGroupTileView()
    {
        this.InitializeComponent();
    }

    public void InitializeComponent()
    {
        if (this._contentLoaded)
        {
            return;
        }

        this._contentLoaded = true;

        var resourceLocater = new System.Uri(
            "/Ralrarex.Plugins.AddOns.Catalog;component/docs/productgrouptileview.xaml",
            System.UriKind.Relative);

        System.Windows.Application.LoadComponent(this, resourceLocater);
    }
}
