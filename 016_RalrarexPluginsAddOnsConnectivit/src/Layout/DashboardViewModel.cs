/*
 * Keeps a dashboard's tiles and its empty cells in one observable collection and holds their
 * layout. Tiles come from the saved DashboardData when the dashboard is built, and are later
 * added, moved, resized and deleted. Each change ends in UpdateEmptyCells, which rebuilds the
 * empty cells from the tile positions. Placement rests on Fits, which checks the column bounds and
 * overlaps with tiles at non-negative rows, and on FindFreePlace, which scans row by row. Locking
 * and activation are passed on to the cells, and GetPersistentData writes a new DashboardData from
 * the current state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout
{
    /// <summary>
    /// One dashboard of a device: a grid of <see cref="ColumnCount"/> columns holding its tiles,
    /// each at its row and column with the span of its size, and an empty cell (where a tile can be
    /// added) at every place no tile covers, down to one free row below the last tile.
    /// </summary>
    public class DashboardViewModel : Screen, IDashboardViewModel
    {
        /// <summary>
        /// A tile fits only where its column plus its column span is at most this. Rows have no
        /// upper bound, so the grid grows downward.
        /// </summary>
        public const int ColumnCount = 8;

        private readonly IDashboardDataIdentitySetter _identitySetter;
        private readonly IInactiveSourceTilesMapperFactory _inactiveSourceTilesMapperFactory;
        private readonly INotificationService _notificationService;
        private readonly ITreeSourceCollection _sourceCollection;
        private readonly ITileColorSource _tileColorSource;
        private readonly ITileViewModelFactory _tileViewModelFactory;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// The saved state that Initialize builds tiles from. Edits are not written back to it;
        /// GetPersistentData builds a new object instead.
        /// </summary>
        private DashboardData _data;
        private bool _isDefault;
        private bool _isLocked;
        private double _zoomFactor;

        public DashboardViewModel(IWindowManager windowManager, INotificationService notificationService, ITileViewModelFactory tileViewModelFactory,
            ITileColorSource tileColorSource, IInactiveSourceTilesMapperFactory inactiveSourceTilesMapperFactory, ITreeSourceCollection sourceCollection,
            IDashboardDataIdentitySetter identitySetter, DashboardData data = null)
        {
            _windowManager = windowManager;
            _notificationService = notificationService;
            _tileViewModelFactory = tileViewModelFactory;
            _tileColorSource = tileColorSource;
            _inactiveSourceTilesMapperFactory = inactiveSourceTilesMapperFactory;
            _sourceCollection = sourceCollection;
            _identitySetter = identitySetter;
            _data = data ?? new DashboardData(GetType());
            // The "B" format puts the GUID in braces, and it is then upper-cased. A new id is made
            // only when the data has none.
            UId = _data.UId ?? Guid.NewGuid().ToString("B").ToUpperInvariant();
            DisplayName = _data.Name ?? Repository.DashboardRepository.DefaultNewDashboardName;
            _isDefault = _data.IsDefault;
            _isLocked = _data.IsLocked;
            // A zero or negative saved factor falls back to the default.
            _zoomFactor = _data.ZoomFactor > 0 ? _data.ZoomFactor : DashboardData.DefaultZoomFactor;
            Initialize();
        }

        public event EventHandler<ZoomRequestedEventArgs> ZoomRequested;

        public event EventHandler IsLockedChanged;

        public string UId { get; }

        /// <summary>
        /// Holds both tiles and empty cells; TileViewModels filters this down to the tiles.
        /// </summary>
        public ObservableCollection<IGridCellViewModel> Tiles { get; } = new ObservableCollection<IGridCellViewModel>();

        public bool IsDefault
        {
            get => _isDefault;
            set => Set(ref _isDefault, value);
        }

        public bool IsZoomActive => true;

        public double ZoomFactor => _zoomFactor;

        public bool IsLocked => _isLocked;

        public string LockExplanation => IsLocked ? "The dashboard is locked." : "The dashboard can be edited.";

        private IEnumerable<ITileViewModel> TileViewModels => Tiles.OfType<ITileViewModel>();

        public void Initialize()
        {
            // Initialize returns at once whenever Tiles holds any cell, empty cells included.
            if (Tiles.Any())
            {
                return;
            }

            // A null tile list counts as empty.
            foreach (var tileData in _data.Tiles ?? new List<TileData>())
            {
                var tile = _tileViewModelFactory.CreateViewModel(this, _sourceCollection, tileData);
                // A tile whose saved place overlaps an earlier tile or crosses the column bound
                // moves to the first free place. The move fails only when its column span exceeds
                // ColumnCount; the tile is then disposed and dropped.
                if (!Fits(tile.RowIndex, tile.ColumnIndex, tile.RowSpan, tile.ColumnSpan, null) && !MoveToFreePlace(tile))
                {
                    tile.Dispose();
                    continue;
                }

                Tiles.Add(tile);
            }

            // Run once after all tiles are placed, so the empty cells match their final positions.
            UpdateEmptyCells();
        }

        public void AddNewTile()
        {
            // A 1x1 place always exists: at the latest it is in the row below the last tile.
            var position = FindFreePlace(1, 1);
            AddNewTile(position);
        }

        /// <summary>
        /// Adds an empty tile at the position and opens its configuration.
        /// </summary>
        public void AddNewTile(GridPosition position)
        {
            // A locked dashboard, an invalid position or a taken cell is ignored without notice.
            if (IsLocked || !position.IsValid || !Fits(position.RowIndex, position.ColumnIndex, 1, 1, null))
            {
                return;
            }

            var tile = _tileViewModelFactory.CreateViewModel(this, _sourceCollection);
            tile.RowIndex = position.RowIndex;
            tile.ColumnIndex = position.ColumnIndex;
            AddCell(tile);
            // The configuration dialog is started but not awaited; the tile is already in the grid
            // when it opens.
            _ = tile.Configure();
        }

        /// <summary>
        /// Adds a tile of the data at its place, or at the first free place of its size.
        /// </summary>
        public bool AddTile(TileData tileData)
        {
            // Unlike Initialize, this goes through AddCell, so the tile takes the dashboard's lock
            // and activation state.
            var tile = _tileViewModelFactory.CreateViewModel(this, _sourceCollection, tileData);
            if (!Fits(tile.RowIndex, tile.ColumnIndex, tile.RowSpan, tile.ColumnSpan, null) && !MoveToFreePlace(tile))
            {
                tile.Dispose();
                return false;
            }

            AddCell(tile);
            return true;
        }

        public void DeleteTile(ITileViewModel tileViewModel)
        {
            // A tile that is not in Tiles is left untouched. Tiles are deactivated only while the
            // dashboard is active, because only then were they activated.
            if (Tiles.Remove(tileViewModel))
            {
                if (IsActive)
                {
                    tileViewModel.Deactivate();
                }

                tileViewModel.Dispose();
                UpdateEmptyCells();
            }
        }

        public bool CanAddTile(int rowSpan = 1, int columnSpan = 1)
        {
            // The result is false only when the column span exceeds ColumnCount.
            return FindFreePlace(rowSpan, columnSpan).IsValid;
        }

        public bool CanResizeTile(int row, int column, TileSize newSize)
        {
            // The TileData is built only to turn the size into spans.
            var size = new TileData(newSize);
            // The tile at the cell is excluded, so its current area does not block its own resize.
            return Fits(row, column, size.RowSpan, size.ColumnSpan, TileAt(row, column));
        }

        /// <summary>
        /// Makes room for the tile at the place to take the new size: the tiles in the way move to
        /// free places. False where the size does not fit the grid's columns or they find none.
        /// </summary>
        public bool MoveAffectedTiles(int row, int column, TileSize newSize)
        {
            var size = new TileData(newSize);
            var tile = TileAt(row, column);
            // Only the column bound is checked; rows can always grow downward.
            if (column + size.ColumnSpan > ColumnCount)
            {
                return false;
            }

            // The tiles that overlap the new area, other than the tile being resized.
            var affected = TileViewModels.Where(t => t != tile && Overlaps(t, row, column, size.RowSpan, size.ColumnSpan)).ToList();
            var moved = new List<(ITileViewModel Tile, int Row, int Column)>();
            foreach (var other in affected)
            {
                moved.Add((other, other.RowIndex, other.ColumnIndex));
                // Each affected tile is parked at row -1 before any is re-placed. Fits and the
                // lastRow scan skip parked tiles, so their old places count as free. Each tile
                // placed after that blocks the tiles that follow it.
                other.RowIndex = -1;
            }

            foreach (var other in affected)
            {
                // The new area is kept free. Example: the tile at (0,0) grows to 2x2 and a 1x1
                // tile sits at (1,1). That tile is parked, then takes the first cell outside rows
                // 0-1 and columns 0-1 that no tile covers, such as (0,2). The resized tile still
                // counts with its old size here; its new size is not set in this method.
                var place = FindFreePlace(other.RowSpan, other.ColumnSpan, (row, column, size.RowSpan, size.ColumnSpan));
                other.RowIndex = place.RowIndex;
                other.ColumnIndex = place.ColumnIndex;
            }

            UpdateEmptyCells();
            return true;
        }

        /// <summary>
        /// Gives the tiles whose source is no longer active the source that matches it best; asks the
        /// user where no candidate matches well enough.
        /// </summary>
        public async Task MapInactiveSources()
        {
            // Tiles without a source are skipped; only tiles whose set source is inactive are
            // mapped.
            var inactiveSourceTiles = TileViewModels.Where(t => t.TileContentSource != null && !t.SourceIsActive).ToArray();
            if (!inactiveSourceTiles.Any())
            {
                return;
            }

            var mapper = _inactiveSourceTilesMapperFactory.Create(inactiveSourceTiles, _sourceCollection);
            // The dialog opens only for inconclusive mappings, and its choices apply only on OK.
            // The conclusive mappings are applied afterwards in every case.
            if (mapper.HasInconclusiveMappings)
            {
                var mappingViewModel = new InactiveSourcesMappingViewModel(mapper);
                if (await _windowManager.ShowDialogAsync(new DialogViewModel("Map inactive sources", mappingViewModel, DialogSize.Large, DefaultButtons.OkAndCancel)) == true)
                {
                    mappingViewModel.Apply();
                }
            }

            mapper.ApplyConclusiveMappings();
        }

        public void ResetToDefault(DashboardData data = null)
        {
            Clear();
            // The given data is used through its Clone(); null starts an empty dashboard.
            _data = (DashboardData)(data?.Clone() ?? new DashboardData(GetType()));
            Initialize();
        }

        public void Clear()
        {
            foreach (var cell in Tiles.ToList())
            {
                // Empty cells are disposed too. Tiles are also deactivated first when the
                // dashboard is active.
                if (cell is ITileViewModel tile && IsActive)
                {
                    tile.Deactivate();
                }

                cell.Dispose();
            }

            Tiles.Clear();
            // With no tiles left, this fills row 0 with eight empty cells.
            UpdateEmptyCells();
        }

        public PersistentData GetPersistentData()
        {
            var data = new DashboardData(GetType())
            {
                UId = UId,
                Name = DisplayName,
                IsDefault = IsDefault,
                IsLocked = IsLocked,
                ZoomFactor = ZoomFactor,
                Tiles = TileViewModels.Select(t => t.GetPersistentData()).ToList()
            };
            // The identity setter is optional.
            _identitySetter?.SetIdentity(data);
            return data;
        }

        public void SetZoom(double zoomFactor)
        {
            // The factor is not range-checked here; listeners to ZoomRequested apply it.
            _zoomFactor = zoomFactor;
            NotifyOfPropertyChange(nameof(ZoomFactor));
            ZoomRequested?.Invoke(this, new ZoomRequestedEventArgs(zoomFactor));
        }

        public void ResetZoom()
        {
            SetZoom(DashboardData.DefaultZoomFactor);
        }

        public void FitToScreen(double? minZoomFactor = null, double? maxZoomFactor = null)
        {
            ResetZoom();
        }

        public void Lock()
        {
            SetLocked(true);
        }

        public void Unlock()
        {
            SetLocked(false);
        }

        public void Dispose()
        {
            Clear();
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            foreach (var tile in TileViewModels)
            {
                tile.Activate();
            }

            return base.OnActivateAsync(cancellationToken);
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            foreach (var tile in TileViewModels)
            {
                tile.Deactivate();
            }

            return base.OnDeactivateAsync(close, cancellationToken);
        }

        private void SetLocked(bool isLocked)
        {
            // Empty cells are locked and unlocked along with the tiles.
            _isLocked = isLocked;
            foreach (var cell in Tiles)
            {
                if (isLocked)
                {
                    cell.Lock();
                }
                else
                {
                    cell.Unlock();
                }
            }

            NotifyOfPropertyChange(nameof(IsLocked));
            NotifyOfPropertyChange(nameof(LockExplanation));
            // Raised after both property notifications, so handlers read the new lock text.
            IsLockedChanged?.Invoke(this, EventArgs.Empty);
        }

        private void AddCell(ITileViewModel tile)
        {
            Tiles.Add(tile);
            // A new tile takes on the dashboard's current lock and activation state.
            if (IsLocked)
            {
                tile.Lock();
            }

            if (IsActive)
            {
                tile.Activate();
            }

            UpdateEmptyCells();
        }

        private ITileViewModel TileAt(int row, int column)
        {
            // The first tile that covers the cell, or null when none does.
            return TileViewModels.FirstOrDefault(t => Overlaps(t, row, column, 1, 1));
        }

        private bool MoveToFreePlace(ITileViewModel tile)
        {
            var place = FindFreePlace(tile.RowSpan, tile.ColumnSpan);
            tile.RowIndex = place.RowIndex;
            tile.ColumnIndex = place.ColumnIndex;
            // The indexes are assigned before the check, so on false the tile holds the invalid
            // position's values.
            return place.IsValid;
        }

        /// <summary>
        /// The first place, row by row, where a tile of the spans fits (below the last tile at the
        /// latest), not taking the area given to keep free.
        /// </summary>
        private GridPosition FindFreePlace(int rowSpan, int columnSpan, (int Row, int Column, int RowSpan, int ColumnSpan)? keepFree = null)
        {
            // The first row below every placed tile, or 0 when there is none; tiles parked at -1
            // are ignored. Example: tiles at row 0 span 1 and row 2 span 2 give 4. That row is
            // always free, so any column span up to ColumnCount finds a place. The loop runs past
            // it by the kept area's row span, because that area may cover those rows.
            var lastRow = TileViewModels.Where(t => t.RowIndex >= 0).Select(t => t.RowIndex + t.RowSpan).DefaultIfEmpty(0).Max();
            for (var row = 0; row <= lastRow + (keepFree?.RowSpan ?? 0); row++)
            {
                for (var column = 0; column + columnSpan <= ColumnCount; column++)
                {
                    var blocked = keepFree is { } area && Overlaps(area.Row, area.Column, area.RowSpan, area.ColumnSpan, row, column, rowSpan, columnSpan);
                    if (!blocked && Fits(row, column, rowSpan, columnSpan, null))
                    {
                        return new GridPosition { RowIndex = row, ColumnIndex = column };
                    }
                }
            }

            return GridPosition.GetInvalid();
        }

        private bool Fits(int row, int column, int rowSpan, int columnSpan, ITileViewModel except)
        {
            // Rows and columns must be non-negative and the right edge within ColumnCount. Tiles
            // at negative rows and the excepted tile never block.
            return row >= 0 && column >= 0 && column + columnSpan <= ColumnCount
                   && !TileViewModels.Any(t => t != except && t.RowIndex >= 0 && Overlaps(t, row, column, rowSpan, columnSpan));
        }

        private static bool Overlaps(IGridCellViewModel cell, int row, int column, int rowSpan, int columnSpan)
        {
            return Overlaps(cell.RowIndex, cell.ColumnIndex, cell.RowSpan, cell.ColumnSpan, row, column, rowSpan, columnSpan);
        }

        private static bool Overlaps(int row1, int column1, int rowSpan1, int columnSpan1, int row2, int column2, int rowSpan2, int columnSpan2)
        {
            // The intervals are half-open, so tiles whose edges touch do not overlap. Example: row
            // 0 span 2 against row 2 span 1 gives 0 < 3 but 2 < 2 is false, so no overlap.
            return row1 < row2 + rowSpan2 && row2 < row1 + rowSpan1 && column1 < column2 + columnSpan2 && column2 < column1 + columnSpan1;
        }

        /// <summary>
        /// An empty cell at every place that no tile covers, down to one free row below the last tile.
        /// </summary>
        private void UpdateEmptyCells()
        {
            // All empty cells are removed and then built again from scratch.
            foreach (var cell in Tiles.Where(c => !(c is ITileViewModel)).ToList())
            {
                Tiles.Remove(cell);
            }

            // Example: a tile at row 3 with span 2 ends at 5, so 6 rows are built. Row 5 is then
            // fully empty, the free row below the last tile.
            var rows = TileViewModels.Select(t => t.RowIndex + t.RowSpan).DefaultIfEmpty(0).Max() + 1;
            for (var row = 0; row < rows; row++)
            {
                for (var column = 0; column < ColumnCount; column++)
                {
                    // One empty cell goes into each 1x1 place that no tile covers, locked when the
                    // dashboard is.
                    if (Fits(row, column, 1, 1, null))
                    {
                        var cell = new GridCellViewModel(this) { RowIndex = row, ColumnIndex = column };
                        if (IsLocked)
                        {
                            cell.Lock();
                        }

                        Tiles.Add(cell);
                    }
                }
            }
        }
    }
}
