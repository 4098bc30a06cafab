/*
 * Chart area for a bar chart over time. The constructor sets the X-axis label to time and turns on
 * the pause, save, Y auto-scale, grow-only Y scale and reset-data toolbar options. Every public
 * method forwards its arguments unchanged to ChartVm.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Caliburn.Micro;
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;

namespace Ralrarex.Visuals.ChartArea.Types
{
    public class BarOverTimeChartAreaViewModel :
            ChartAreaViewModelWrapperBase<IBarOverTimeChartViewModel>, IBarOverTimeChartAreaViewModel
    {
        public BarOverTimeChartAreaViewModel(IBarOverTimeChartViewModel chartVm, ChartTitle chartTitle,
                                             IChartDataStorage chartDataStorage, IWindowManager windowManager,
                                             ILastUsedPathsService lastUsedPathsService) :
            base(chartVm, chartTitle, chartDataStorage, windowManager, lastUsedPathsService)
        {
            ChartAreaVm.ConfigureAxisXLabelAsTimeLabel();

            HasToolbarPauseOption = true;
            HasToolbarSaveOption = true;
            HasToolbarAutoScaleOptionAxisY = true;
            HasToolbarGrowOnlyScaleOptionAxisY = true;
            HasToolbarResetDataOption = true;
        }

        /// <summary>
        /// Passes title, data source and colour straight to ChartVm; no graph list is kept in this
        /// class.
        /// </summary>
        public void SetGraph(string title, IOverTimeDataSource dataSource, Color color)
        {
            ChartVm.SetGraph(title, dataSource, color);
        }

        /// <summary>
        /// How scaleFactor is applied to the parameter value is decided by ChartVm, not here.
        /// </summary>
        public void BindAxisYOffsetToParameter(IDeviceParameter parameter, float scaleFactor) => ChartVm.BindAxisYOffsetToParameter(parameter, scaleFactor);

        /// <summary>
        /// scaleFactor defaults to 1 when omitted; both range parameters are forwarded together in
        /// one call.
        /// </summary>
        public void BindAxisYRangeToParameters(IDeviceParameter minRangeParameter,
                                               IDeviceParameter maxRangeParameter,
                                               float scaleFactor = 1) =>
                ChartVm.BindAxisYRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor);
    }
}
