using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    /// <summary>
    /// One dashboard of a device. It takes part in Caliburn.Micro activation and deactivation and
    /// must be disposed by its owner.
    /// </summary>
    public interface IDashboardViewModel : IDisposable, IDashboardActions, Common.ViewModels.IHavePersistentData,
                                           INotifyPropertyChanged, IZoomable, ILockable, IActivate, IDeactivate
    {
        string UId { get; }
        /// <summary>
        /// Holds grid cells, which are either tiles or empty placeholders, as IGridCellViewModel
        /// describes.
        /// </summary>
        ObservableCollection<IGridCellViewModel> Tiles { get; }
        bool IsDefault { get; set; }
        string DisplayName { get; set; }
        void AddNewTile();
        void ResetToDefault(DashboardData data = null);
        /// <summary>
        /// Spans default to 1, so a call without arguments asks about a single cell.
        /// </summary>
        bool CanAddTile(int rowSpan = 1, int columnSpan =1);

        // Use to initiate the Tiles property and fill it with content.
        // Should be called only once when Dashboard created.
        void Initialize();

        // Clears the dashboard, removes all the tiles and disposes every one of them.
        void Clear();
    }
}
