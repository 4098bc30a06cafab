/*
 * View model for a chart that shows one data source as bars over time, refreshed once a second
 * instead of every 100 ms. SetGraph replaces any existing graph with a single bar graph on the
 * scrolling axis, and the Y auto-scale always starts at zero.
 */
using System;
using System.Windows.Media;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Configuration;

namespace Ralrarex.Visuals.ChartArea.Charts.Types
{
    /// <summary>
    /// This class contains a stripped <see cref="BarOverTimeChart"/> implementation
    /// </summary>
    public class BarOverTimeChartViewModel : OverTimeChartViewModelBase, IBarOverTimeChartViewModel
    {
        public BarOverTimeChartViewModel(IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig,
            ChartSetting chartSetting, IResourceManager resourceManager, Func<double, ITimer> timerFactory)
            : base(xAxisConfig, yAxisConfig, chartSetting, resourceManager, timerFactory)
        {
            // Goes through the RefreshTimeMs setter, which retunes the timer the base constructor
            // created; SetGraph also passes this value to the bar graph.
            RefreshTimeMs = 1000;
        }

        public void SetGraph(string title, IOverTimeDataSource dataSource, Color color)
        {
            // Clearing first keeps one graph per chart, since each call adds one.
            ValueOverTimeGraphs.Clear();
            var barOverTimeGraph = new BarOverTimeGraph(title, Lc, ScrollingAxisX, PrimaryAxisY, RefreshTimeMs,
                dataSource, color, ChartConfigurator);
            ValueOverTimeGraphs.Add(barOverTimeGraph);
        }

        /// <summary>
        /// The minimum is always 0 and the maximum at least 5: visible values peaking at 3 give 0
        /// to 5, and values peaking at 12 give 0 to 12. Null still means there is no data to scale
        /// to.
        /// </summary>
        protected override AutoScaleDescriptor GetAutoScaleYDescriptor(AutoScaleDescriptor lastAutoScaleDescriptor)
        {
            var minimumAndMaximum = GetCurrentYMinMaxFromLineGraphs();

            if (minimumAndMaximum == null)
            {
                return null;
            }

            // start min at 0 and max at least 5 for a better visibility of the bars
            if (minimumAndMaximum.Item2 < 5)
            {
                minimumAndMaximum = new Tuple<double, double>(minimumAndMaximum.Item1, 5);
            }

            return new AutoScaleDescriptor(
                0,
                minimumAndMaximum.Item2,
                0,
                20,
                x => 0);
        }
    }
}
