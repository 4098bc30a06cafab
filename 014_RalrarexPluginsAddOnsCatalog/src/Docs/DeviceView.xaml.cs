/*
 * A WPF control whose layout comes from a XAML resource, loaded once.
 */
namespace Ralrarex.Plugins.AddOns.Catalog.Docs;

using System.Windows.Controls;

public class DeviceView : UserControl
{
    private bool _contentLoaded;

    public DeviceView()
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
            "/Ralrarex.Plugins.AddOns.Catalog;component/docs/deviceview.xaml",
            System.UriKind.Relative);

        System.Windows.Application.LoadComponent(this, resourceLocater);
    }
}
