using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;
using DevExpress.Xpf.LayoutControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles
{
    /// <summary>
    /// This class defines a tile, which is displayed to the user. A tile is placed on the dashboard grid by a drag-drop operation, which can be undone
    /// by simple double click. The tile data bind to the view is defined in the implementing class. In order to show a discrete height and width, the two dedicated properties are declared
    /// separately.
    /// </summary>
    public interface ITileViewModel : IGridCellViewModel, IDisposable, INotifyPropertyChanged, ILockable, IActivatable
    {
        #region Properties

        /// <summary>
        ///     Here multiple data source definitions could be stored, for example to store different channels, depending on the tile context.
        /// </summary>
        ITreeSourceCollection SourceCollection { get; }

        /// <summary>
        /// Size, Title and BackgroundBrush are settable by the user.
        /// </summary>
        TileSize Size { get; set; }
        string Title { get; set; }
        string ValueTypeName { get; }
        /// <summary>
        /// Settable so remapping can give the tile a new source.
        /// </summary>
        ITileContentSource TileContentSource { get; set; }
        IIndicatorViewModel Indicator { get; set; }
        IEnumerable<Brush> Brushes { get; }
        Color BackgroundColor { get; }
        Brush BackgroundBrush { get; set; }
        ICyclicUpdateConfiguration CyclicUpdateConfiguration { get; }

        /// <summary>
        /// Whether or not the source is I-state, and therefore actively assigned to the tile.
        /// </summary>
        bool SourceIsActive { get; }


        #endregion

        #region Methods

        /// <summary>
        /// skipDataSourceSelection leaves out the source choosing step when the source is already
        /// set.
        /// </summary>
        Task Configure(bool skipDataSourceSelection = false);
        Task CloseConfiguration();
        void SetDragging(bool isDragging);
        /// <summary>
        /// Snapshot of the tile used when the dashboard is saved.
        /// </summary>
        TileData GetPersistentData();
        bool IsInColumn(int columnIndex);

        #endregion
    }
}
