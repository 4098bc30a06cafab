/*
 * A WPF control; each instance loads its embedded XAML markup at most once.
 */
namespace Ralrarex.Plugins.AddOns.Catalog.Docs;

using System.Windows.Controls;

public class TechnicalDataView : UserControl
{
    private bool _contentLoaded;

    public TechnicalDataView()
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
            "/Ralrarex.Plugins.AddOns.Catalog;component/docs/technicaldataview.xaml",
            System.UriKind.Relative);

        System.Windows.Application.LoadComponent(this, resourceLocater);
    }
}
