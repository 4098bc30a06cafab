/*
 * Tile operations a dashboard offers: adding at a grid position or from data, deleting, checking
 * and applying resizes that move affected tiles, and asynchronously remapping inactive sources.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;
using DevExpress.Xpf.LayoutControl;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IDashboardActions
    {
        void AddNewTile(GridPosition position);
        bool AddTile(TileData tileData);
        void DeleteTile(ITileViewModel tileViewModel);
        bool CanResizeTile(int row, int column, TileSize newSize);
        bool MoveAffectedTiles(int row, int column, TileSize newSize);
        Task MapInactiveSources();
    }
}
