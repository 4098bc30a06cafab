/*
 * Chart area for a binary line graph over time, with the X-axis label set to time and SetGraph
 * forwarding to ChartVm.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Caliburn.Micro;
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;

namespace Ralrarex.Visuals.ChartArea.Types
{
    public class BinaryLineOverTimeChartAreaViewModel :
            ChartAreaViewModelWrapperBase<IBinaryLineOverTimeChartViewModel>, IBinaryLineOverTimeChartAreaViewModel
    {
        public BinaryLineOverTimeChartAreaViewModel(IBinaryLineOverTimeChartViewModel chartVm, ChartTitle chartTitle,
                                                    IChartDataStorage chartDataStorage, IWindowManager windowManager,
                                                    ILastUsedPathsService lastUsedPathsService) :
            base(chartVm, chartTitle, chartDataStorage, windowManager, lastUsedPathsService)
        {
            ChartAreaVm.ConfigureAxisXLabelAsTimeLabel();

            // A fixed height of 150 is set, and only the pause, save and reset-data toolbar
            // options are enabled; the Y-axis scaling options used by the other over-time areas
            // stay off.
            ChartHeight = 150;
            HasToolbarPauseOption = true;
            HasToolbarSaveOption = true;
            HasToolbarResetDataOption = true;
        }

        public void SetGraph(string title, IOverTimeDataSource dataSource, Color color)
        {
            ChartVm.SetGraph(title, dataSource, color);
        }
    }
}
