/*
 * Holds the state of one dashboard grid cell: its position and span, whether it is shown, and a
 * lock that blocks changes. Property setters go through Caliburn.Micro's Set, which raises
 * PropertyChanged only when the value differs. Lock and Unlock set IsLocked and then fire
 * IsLockedChanged. While the cell is locked, Visibility is forced to Hidden and AddTile does
 * nothing. AddTile hands the cell's row and column to the dashboard actions given at construction.
 */
using System;
using System.Windows;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles
{
    public class GridCellViewModel : PropertyChangedBase, IGridCellViewModel
    {
        /// <summary>
        /// Null when the parameterless constructor is used, which makes AddTile a no-op.
        /// </summary>
        private readonly IDashboardActions _dashboardActions;
        private int _colIndex;
        private bool _isLocked;
        private int _rowIndex;
        private Visibility _addNewTileVisibility = Visibility.Hidden;
        private Visibility _visibility = Visibility.Hidden;

        public GridCellViewModel()
        { }

        public GridCellViewModel(IDashboardActions dashboardActions)
        {
            _dashboardActions = dashboardActions;
        }

        public event EventHandler IsLockedChanged;

        public virtual CellType Type { get; } = CellType.Cell;

        public virtual int RowIndex
        {
            get => _rowIndex;
            set => Set(ref _rowIndex, value);
        }

        public virtual int ColumnIndex
        {
            get => _colIndex;
            set => Set(ref _colIndex, value);
        }

        public virtual int RowSpan { get; set; } = 1;

        public virtual int ColumnSpan { get; set; } = 1;

        public Visibility Visibility
        {
            get => _visibility;
            // A locked cell stores Hidden whatever value is passed, so showing it again takes a
            // new assignment after Unlock.
            set => Set(ref _visibility, IsLocked ? Visibility.Hidden : value);
        }

        public Visibility AddNewTileVisibility
        {
            get => _addNewTileVisibility;
            set
            {
                Set(ref _addNewTileVisibility, value);
                // Copies the value into Visibility, so the lock rule above still applies even
                // though this property keeps the value that was asked for.
                Visibility = value;
            }
        }

        public bool IsLocked
        {
            get => _isLocked;
            private set => Set(ref _isLocked, value);
        }

        public string LockExplanation => string.Empty;

        public virtual void Dispose()
        { }

        public virtual void Lock()
        {
            IsLocked = true;
            IsLockedChanged?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Unlock()
        {
            IsLocked = false;
            IsLockedChanged?.Invoke(this, EventArgs.Empty);
        }

        public void AddTile()
        {
            if (IsLocked) return;
            _dashboardActions?.AddNewTile(new GridPosition
            {
                RowIndex = RowIndex,
                ColumnIndex = ColumnIndex,
            });
        }

        public enum CellType
        {
            Cell = 0,
            Border = 1,
            Tile = 2,
        }
    }
}
