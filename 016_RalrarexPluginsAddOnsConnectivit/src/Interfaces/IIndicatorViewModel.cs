using Ralrarex.Common.ViewModels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using DevExpress.Xpf.LayoutControl;
using System;
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    /// <summary>
    /// Interface should be implemented for all indicators, which should be used to
    /// display tile content.
    /// </summary>
    public interface IIndicatorViewModel : INotifyPropertyChanged, IPersistentObjectViewModel, IHavePersistentData, IDisposable, Common.Interfaces.IActivatable
    {
        /// <summary>
        /// Configuration holds the indicator's own settings, and TileContentSource is the source it
        /// displays.
        /// </summary>
        IIndicatorConfigurationViewModel Configuration { get; }
        ITileContentSource TileContentSource { get; }
        TileSize TileSize { get; set; }
        SharedSettings SharedSettings { get; }
        /// <summary>
        /// Tells the tile that values arrive at a reduced sampling rate.
        /// </summary>
        bool HasReducedSamplingRate { get; }
    }
}
