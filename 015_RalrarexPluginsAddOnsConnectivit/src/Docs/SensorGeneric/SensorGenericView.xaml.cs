/*
 * Code-behind of a WPF user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;
public partial class SensorGenericView : UserControl
{
    public SensorGenericView()
    {
        InitializeComponent();
    }
}
