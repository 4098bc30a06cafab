/*
 * Chart area wrapping a histogram view model: it enables pause and save, offers reset data only
 * when the wrapped chart has a reset command, and forwards bin-interval tick binding to ChartVm.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Caliburn.Micro;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;

namespace Ralrarex.Visuals.ChartArea.Types
{
    public class HistogramChartAreaViewModel :
            ChartAreaViewModelWrapperBase<IHistogramViewModel>, IHistogramChartAreaViewModel
    {
        public HistogramChartAreaViewModel(IHistogramViewModel chartVm, ChartTitle chartTitle,
                                           IChartDataStorage chartDataStorage, IWindowManager windowManager,
                                           ILastUsedPathsService lastUsedPathsService) :
            base(chartVm, chartTitle, chartDataStorage, windowManager, lastUsedPathsService)
        {
            HasToolbarPauseOption = true;
            HasToolbarSaveOption = true;
            // HasResetDataCommand is read once here, so a later change in ChartVm does not update
            // this toolbar option, while the property below always reads the current value.
            HasToolbarResetDataOption = HasResetDataCommand;
        }

        public bool HasResetDataCommand => ChartVm.HasResetDataCommand;

        public void BindAxisXTicksToBinIntervals(IHistogramBinIntervals histogramBinIntervals) =>
            ChartVm.BindAxisXTicksToBinIntervals(histogramBinIntervals);
    }
}
