// Stands in for DevExpress' WPF layout control (package DevExpress.Wpf.LayoutControl, not served
// here): the tile sizes the dashboard gives its tiles.
namespace DevExpress.Xpf.LayoutControl
{
    public enum TileSize
    {
        ExtraSmall,
        Small,
        Large,
        ExtraLarge
    }
}
