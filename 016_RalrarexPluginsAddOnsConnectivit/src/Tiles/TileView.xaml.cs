using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

/// <summary>
/// A dashboard tile: its title, its configure and delete buttons and its indicator.
/// </summary>
public partial class TileView : UserControl
{
    public TileView()
    {
        InitializeComponent();
    }
}
