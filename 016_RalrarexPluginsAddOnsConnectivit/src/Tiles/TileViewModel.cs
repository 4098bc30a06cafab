/*
 * A grid cell that holds a tile. It restores size, title, colour, place and indicator from
 * TileData, and GetPersistentData writes the same fields back. Its row and column spans derive
 * from Size. A new source rebuilds the indicator through the indicator manager, carrying over its
 * view model type and configuration. _isActive records activation, so an indicator swapped in
 * while the tile is active is activated, and the one it replaces is deactivated and disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Media;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;
using Ralrarex.Common.Logging;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles
{
    /// <summary>
    /// A tile of a dashboard: its place and size in the grid, its title and colour, and the
    /// indicator that shows its source. Given a new source, it makes the indicator of its kind for
    /// it again (keeping the indicator's configuration).
    /// </summary>
    public class TileViewModel : GridCellViewModel, ITileViewModel
    {
        private static readonly ILogger Logger = Logger<TileViewModel>.Create();

        private readonly IDashboardActions _dashboardActions;
        private readonly IIndicatorManager _indicatorManager;
        private readonly ITileColorSource _tileColorSource;
        private readonly IWindowManager _windowManager;
        private Brush _backgroundBrush;
        private DialogViewModel _configurationDialog;
        private IIndicatorViewModel _indicator;
        private bool _isActive;
        private bool _isDragging;
        /// <summary>
        /// New tiles start small.
        /// </summary>
        private TileSize _size = TileSize.Small;
        private ITileContentSource _tileContentSource;
        private string _title;

        public TileViewModel(IDashboardActions dashboardActions, ITreeSourceCollection sourceCollection, IIndicatorManager indicatorManager,
            ITileColorSource tileColorSource, IWindowManager windowManager, TileData data = null) : base(dashboardActions)
        {
            _dashboardActions = dashboardActions;
            _indicatorManager = indicatorManager;
            _tileColorSource = tileColorSource;
            _windowManager = windowManager;
            SourceCollection = sourceCollection;
            // A new tile gets only the default brush. It has no indicator, and the caller sets its
            // place.
            if (data == null)
            {
                _backgroundBrush = tileColorSource.DefaultBackgroundBrush;
                return;
            }

            _size = data.Size;
            _title = data.Title;
            ValueTypeName = data.ValueTypeName;
            RowIndex = data.RowIndex;
            ColumnIndex = data.ColumnIndex;
            // The brush string is parsed with BrushConverter; GetPersistentData writes it with the
            // brush's ToString. Null or empty uses the default brush.
            _backgroundBrush = string.IsNullOrEmpty(data.BackgroundBrush)
                ? tileColorSource.DefaultBackgroundBrush
                : (Brush)new BrushConverter().ConvertFromString(data.BackgroundBrush);
            // An indicator is built only when the saved data names a source. A missing source is
            // logged and leaves the tile without indicator or source; other exceptions propagate.
            if (!string.IsNullOrEmpty(data.Indicator?.SourceId))
            {
                try
                {
                    Indicator = indicatorManager.CreateIndicator(sourceCollection, data.Indicator);
                    // The field is set directly, bypassing the setter, which would build a second
                    // indicator.
                    _tileContentSource = Indicator.TileContentSource;
                }
                catch (SourceNotFoundException e)
                {
                    Logger.Warning(e, $"The tile {_title} has no source.");
                }
            }
        }

        public override CellType Type => CellType.Tile;

        public ITreeSourceCollection SourceCollection { get; }

        public TileSize Size
        {
            get => _size;
            set
            {
                // Set returns true only on a change. The indicator gets the new size, and both
                // spans are notified because they derive from Size.
                if (Set(ref _size, value))
                {
                    if (Indicator != null)
                    {
                        Indicator.TileSize = value;
                    }

                    NotifyOfPropertyChange(nameof(RowSpan));
                    NotifyOfPropertyChange(nameof(ColumnSpan));
                }
            }
        }

        public override int RowSpan
        {
            // Both spans come from a TileData of the current size; writes to them are ignored.
            get => new TileData(Size).RowSpan;
            set { }
        }

        public override int ColumnSpan
        {
            get => new TileData(Size).ColumnSpan;
            set { }
        }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public string ValueTypeName { get; private set; }

        /// <summary>
        /// A new source gets an indicator of the same kind, with the same configuration.
        /// </summary>
        public ITileContentSource TileContentSource
        {
            get => _tileContentSource;
            set
            {
                // The setter stops when the value is unchanged, is null, or already is the
                // indicator's source; SourceIsActive is still notified. A null source keeps the
                // current indicator.
                if (!Set(ref _tileContentSource, value) || value == null || Indicator?.TileContentSource == value)
                {
                    NotifyOfPropertyChange(nameof(SourceIsActive));
                    return;
                }

                ValueTypeName = value.ValueType?.Name;
                // The new indicator reuses the old one's view model type and configuration, with
                // the new source's id. Without an old indicator, null is passed.
                var data = (IndicatorPersistentData)Indicator?.GetPersistentData();
                // Assigning Indicator deactivates and disposes the old indicator through its
                // setter.
                Indicator = _indicatorManager.CreateIndicator(value, data == null ? null : new IndicatorPersistentData { ViewModelType = data.ViewModelType, Configuration = data.Configuration, SourceId = value.Id });
                NotifyOfPropertyChange(nameof(SourceIsActive));
            }
        }

        public IIndicatorViewModel Indicator
        {
            get => _indicator;
            set
            {
                var previous = _indicator;
                if (!Set(ref _indicator, value))
                {
                    return;
                }

                // The old indicator is deactivated only when the tile is active, then disposed.
                // The new one gets its size before it is activated.
                if (previous != null && _isActive)
                {
                    previous.Deactivate();
                }

                previous?.Dispose();
                if (value != null)
                {
                    value.TileSize = Size;
                    if (_isActive)
                    {
                        value.Activate();
                    }
                }
            }
        }

        public IEnumerable<Brush> Brushes => _tileColorSource.Brushes;

        public Color BackgroundColor => (BackgroundBrush as SolidColorBrush)?.Color ?? Colors.Transparent;

        public Brush BackgroundBrush
        {
            get => _backgroundBrush;
            set
            {
                if (Set(ref _backgroundBrush, value))
                {
                    NotifyOfPropertyChange(nameof(BackgroundColor));
                }
            }
        }

        /// <summary>
        /// Null when there is no indicator or it has no configuration.
        /// </summary>
        public ICyclicUpdateConfiguration CyclicUpdateConfiguration => Indicator?.Configuration?.CyclicUpdateConfiguration;

        /// <summary>
        /// False when the tile has no source.
        /// </summary>
        public bool SourceIsActive => TileContentSource?.IsActive ?? false;

        public bool IsDragging
        {
            get => _isDragging;
            private set => Set(ref _isDragging, value);
        }

        public async Task Configure(bool skipDataSourceSelection = false)
        {
            if (IsLocked)
            {
                return;
            }

            // The finally block disposes the configuration even when the dialog throws. It also
            // clears _configurationDialog, so CloseConfiguration does nothing afterwards.
            var configuration = new TileConfigurationViewModel(this, _indicatorManager, _dashboardActions, _windowManager, skipDataSourceSelection);
            _configurationDialog = new DialogViewModel("Configure tile", configuration, DialogSize.Large);
            try
            {
                await _windowManager.ShowDialogAsync(_configurationDialog);
            }
            finally
            {
                _configurationDialog = null;
                configuration.Dispose();
            }
        }

        public Task CloseConfiguration()
        {
            // A completed task when no dialog is open.
            return _configurationDialog?.TryCloseAsync() ?? Task.CompletedTask;
        }

        public void SetDragging(bool isDragging)
        {
            IsDragging = isDragging;
        }

        public TileData GetPersistentData()
        {
            return new TileData(GetType())
            {
                Size = Size,
                Title = Title,
                ValueTypeName = ValueTypeName,
                BackgroundBrush = BackgroundBrush?.ToString(),
                Indicator = (IndicatorPersistentData)Indicator?.GetPersistentData(),
                RowIndex = RowIndex,
                ColumnIndex = ColumnIndex
            };
        }

        public bool IsInColumn(int columnIndex)
        {
            // Half-open: a tile at column 2 with span 2 covers columns 2 and 3.
            return columnIndex >= ColumnIndex && columnIndex < ColumnIndex + ColumnSpan;
        }

        public bool IsActive => _isActive;

        public void Activate()
        {
            // The flag is set first, so an indicator assigned later is activated as well.
            _isActive = true;
            Indicator?.Activate();
        }

        public void Deactivate()
        {
            _isActive = false;
            Indicator?.Deactivate();
        }

        public void Delete()
        {
            if (!IsLocked)
            {
                // The tile is handed to the dashboard actions rather than removed here.
                _dashboardActions.DeleteTile(this);
            }
        }

        public override void Dispose()
        {
            // Only the indicator is disposed; the tile's other fields keep their values.
            Indicator?.Dispose();
        }
    }
}
