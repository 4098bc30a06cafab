/*
 * Decides which tile sizes may be chosen and records the chosen one. A chart indicator allows only
 * the extra-large size, and large sizes also need IDashboardActions to report room at the tile's
 * row and column. Large sizes are committed only after MoveAffectedTiles succeeds.
 */
using System;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration
{
    public class TileSizeConfigurationViewModel : PropertyChangedBase
    {
        private readonly IDashboardActions _dashboardActions;
        private readonly TileConfigurationData _data;
        /// <summary>
        /// This flag is true only when the indicator's runtime type is exactly
        /// ChartIndicatorViewModel, because subclasses fail the type equality test. When true, only
        /// extra large stays allowed.
        /// </summary>
        private bool _isExtraLargeSize;
        private TileSize _size;

        public TileSizeConfigurationViewModel(TileConfigurationData data, IDashboardActions dashboardActions)
        {
            _data = data ?? throw new ArgumentNullException(nameof(data));
            _dashboardActions = dashboardActions ?? throw new ArgumentNullException(nameof(dashboardActions));

            // A null SelectedIndicator yields a null type, so the flag starts false.
            _isExtraLargeSize = _data.SelectedIndicator?.GetType() == typeof(ChartIndicatorViewModel);
            // Going through the property rather than the field raises PropertyChanged.
            Size = data.SelectedSize; // trigger property change for view
        }

        /// <summary>
        /// Small needs no space check against the dashboard.
        /// </summary>
        public bool CanSetSmall => !_isExtraLargeSize;

        public bool CanSetLarge =>
            !_isExtraLargeSize && _dashboardActions.CanResizeTile(_data.Row, _data.Column, TileSize.Large);

        /// <summary>
        /// Extra large ignores the chart flag, so it is the one size a chart indicator can take.
        /// </summary>
        public bool CanSetExtraLarge =>
            _dashboardActions.CanResizeTile(_data.Row, _data.Column, TileSize.ExtraLarge);

        public TileSize Size
        {
            get => _size;
            // Caliburn's Set raises PropertyChanged only when the value actually changes.
            set => Set(ref _size, value);
        }

        /// <summary>
        /// Only CanSetSmall and CanSetLarge are re-notified, since CanSetExtraLarge does not read
        /// the flag. A null indicator keeps the previous flag.
        /// </summary>
        public void SetIndicator(IIndicatorViewModel indicator)
        {
            if (indicator == null) return;

            _isExtraLargeSize = indicator.GetType() == typeof(ChartIndicatorViewModel);

            NotifyOfPropertyChange(nameof(CanSetSmall));
            NotifyOfPropertyChange(nameof(CanSetLarge));
        }

        public void SetSmall()
        {
            Size = TileSize.Small;
        }

        public void SetLarge()
        {
            // If moving the neighbouring tiles fails, Size keeps its old value.
            if (_dashboardActions.MoveAffectedTiles(_data.Row, _data.Column, TileSize.Large))
            {
                Size = TileSize.Large;
            }
        }

        public void SetExtraLarge()
        {
            if (_dashboardActions.MoveAffectedTiles(_data.Row, _data.Column, TileSize.ExtraLarge))
            {
                Size = TileSize.ExtraLarge;
            }
        }
    }
}
