/*
 * Chart area for value line graphs and state graphs over time. The constructor sets a time X-axis,
 * shows the Y-axis settings, and enables pause, rectangle zoom, Y scaling, save and reset-data
 * options. Value graphs are mirrored in the legend's Graphs collection, which is changed on the UI
 * thread; state graphs and axis bindings are forwarded to ChartVm without touching the legend.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;

namespace Ralrarex.Visuals.ChartArea.Types
{
    public class LineOverTimeChartAreaViewModel :
            ChartAreaViewModelWrapperBase<ILineOverTimeChartViewModel>, ILineOverTimeChartAreaViewModel
    {
        public LineOverTimeChartAreaViewModel(ILineOverTimeChartViewModel chartVm, ChartTitle chartTitle,
                                              IChartDataStorage chartDataStorage, IWindowManager windowManager,
                                              ILastUsedPathsService lastUsedPathsService) :
            base(chartVm, chartTitle, chartDataStorage, windowManager, lastUsedPathsService)
        {
            ChartAreaVm.ConfigureAxisXLabelAsTimeLabel();
            ChartAreaVm.YAxisSettingsVm.IsVisible = true;

            HasToolbarPauseOption = true;
            HasToolbarRectangleZoomOption = true;
            HasToolbarAutoScaleOptionAxisY = true;
            HasToolbarGrowOnlyScaleOptionAxisY = true;
            HasToolbarSaveOption = true;
            HasToolbarResetDataOption = true;
        }

        /// <summary>
        /// ChartVm creates the graph first, then it is added to the legend on the UI thread;
        /// Execute is called directly here, so unlike ChartUtils.ExecuteOnUiThread an exception
        /// reaches the caller.
        /// </summary>
        public IValueOverTimeGraph AddGraph(string title, IOverTimeDataSource dataSource, Color color)
        {
            var graph = ChartVm.AddGraph(title, dataSource, color);

            Execute.OnUIThread(() =>
            {
                ValueOverTimeGraphLegendVm.Graphs.Add(graph);
            });

            return graph;
        }

        /// <summary>
        /// The legend is emptied before the base class clears the graphs, so it does not keep
        /// entries for removed graphs.
        /// </summary>
        public override void ClearGraphs()
        {
            Execute.OnUIThread(() =>
            {
                ValueOverTimeGraphLegendVm.Graphs.Clear();
            });

            base.ClearGraphs();
        }

        /// <summary>
        /// State graphs are not added to the legend; setAsInitiallySelected defaults to false and
        /// is passed through to ChartVm.
        /// </summary>
        public StateOverTimeGraph AddStateGraph(string title, IOverTimeDataSource dataSource,
                                                IEnumerable<StateOverTimeGraphState> states,
                                                bool setAsInitiallySelected = false) =>
                ChartVm.AddStateGraph(title, dataSource, states, setAsInitiallySelected);

        /// <summary>
        /// State graphs are cleared separately from ClearGraphs, through ChartVm only.
        /// </summary>
        public void ClearStateGraphs() => ChartVm.ClearStateGraphs();

        public void BindAxisYOffsetToParameter(IDeviceParameter parameter, float scaleFactor) => ChartVm.BindAxisYOffsetToParameter(parameter, scaleFactor);

        public void BindAxisYRangeToParameters(IDeviceParameter minRangeParameter,
                                               IDeviceParameter maxRangeParameter,
                                               float scaleFactor = 1) =>
                ChartVm.BindAxisYRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor);
    }
}
