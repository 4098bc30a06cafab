using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

/// <summary>
/// An empty place of the dashboard grid, where a tile can be added.
/// </summary>
public partial class GridCellView : UserControl
{
    public GridCellView()
    {
        InitializeComponent();
    }
}
