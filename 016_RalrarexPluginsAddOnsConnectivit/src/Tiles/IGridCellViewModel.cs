using Ralrarex.Visuals.UserControls.ViewModels;
using System;
using System.ComponentModel;
using System.Windows;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles
{
    /// <summary>
    /// This interface defines a dashboard grid cell.
    /// A grid cell can be either a instance of an actual tile (<see cref="ITileViewModel"/>)  or a place
    /// holder indication an empty field, where a new tile can be edited or added.
    /// </summary>
    public interface IGridCellViewModel : IDisposable, INotifyPropertyChanged, ILockable
    {
        /// <summary>
        /// Type tells a real tile from an empty placeholder. RowIndex and ColumnIndex place the
        /// cell, and RowSpan and ColumnSpan count the grid cells it covers.
        /// </summary>
        GridCellViewModel.CellType Type { get; }
        int RowIndex { get; set; }
        int ColumnIndex { get; set; }
        Visibility Visibility { get; set; }
        Visibility AddNewTileVisibility { get; set; }
        int RowSpan { get; set; }
        int ColumnSpan { get; set; }
    }
}
