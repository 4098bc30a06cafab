/*
 * Wraps a stationary chart view model in the shared chart-area base and turns on the toolbar's
 * pause, rectangle zoom, Y auto-scale, Y grow-only scale and save options. The graph methods
 * forward straight to the wrapped chart. The axis-binding methods first cast the chart to
 * IHavePrimaryAxisYParameterBindingFunctions, so the wrapped chart must implement that interface,
 * or the cast throws InvalidCastException.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Resources;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Caliburn.Micro;

namespace Ralrarex.Visuals.ChartArea.Types
{
    public class StationaryChartAreaViewModel :
        ChartAreaViewModelWrapperBase<IStationaryChartViewModel>,
        IStationaryChartAreaViewModel
    {
        /// <summary>
        /// The storage, window manager and last-used-paths service go to the base class. This
        /// constructor itself only sets the toolbar flags.
        /// </summary>
        public StationaryChartAreaViewModel(
            IStationaryChartViewModel chartVm,
            ChartTitle chartTitle,
            IChartDataStorage chartDataStorage,
            IWindowManager windowManager,
            ILastUsedPathsService lastUsedPathsService)
            : base(chartVm, chartTitle, chartDataStorage, windowManager, lastUsedPathsService)
        {
            HasToolbarPauseOption = true;
            HasToolbarRectangleZoomOption = true;
            HasToolbarAutoScaleOptionAxisY = true;
            HasToolbarGrowOnlyScaleOptionAxisY = true;
            HasToolbarSaveOption = true;
        }

        public void AddLineGraph(string title, IStationaryDataSource dataSource, System.Windows.Media.Color color)
        {
            this.ChartVm.AddLineGraph(title, dataSource, color);
        }

        public void AddPointGraph(IPointStationaryDataSource dataSource, System.Windows.Media.Color color)
        {
            ChartVm.AddPointGraph(dataSource, color);
        }

        /// <summary>
        /// The parameter and scale factor are passed on unchanged. The binding itself is done by
        /// the wrapped chart.
        /// </summary>
        public void BindAxisYOffsetToParameter(IDeviceParameter parameter, float scaleFactor)
        {
            ((IHavePrimaryAxisYParameterBindingFunctions)ChartVm).BindAxisYOffsetToParameter(parameter, scaleFactor);
        }

        /// <summary>
        /// When scaleFactor is omitted, 1.0f is passed on to the wrapped chart's range binding.
        /// </summary>
        public void BindAxisYRangeToParameters(
            IDeviceParameter minRangeParameter,
            IDeviceParameter maxRangeParameter,
            float scaleFactor = 1.0f)
        {
            ((IHavePrimaryAxisYParameterBindingFunctions)
                ChartVm).BindAxisYRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor);
        }
    }
}
