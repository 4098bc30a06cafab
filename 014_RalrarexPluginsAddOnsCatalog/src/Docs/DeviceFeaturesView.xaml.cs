/*
 * A WPF control that loads its compiled XAML layout once when constructed.
 */
namespace Ralrarex.Plugins.AddOns.Catalog.Docs;

using System.Windows.Controls;

public class DeviceFeaturesView : UserControl
{
    private bool _contentLoaded;

    public DeviceFeaturesView()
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
            "/Ralrarex.Plugins.AddOns.Catalog;component/docs/devicefeaturesview.xaml",
            System.UriKind.Relative);

        System.Windows.Application.LoadComponent(this, resourceLocater);
    }
}
