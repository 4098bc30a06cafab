/*
 * Code-behind for the add-tile indicator view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators;

public partial class AddTileIndicatorView : UserControl
{
    public AddTileIndicatorView()
    {
        InitializeComponent();
    }
}
