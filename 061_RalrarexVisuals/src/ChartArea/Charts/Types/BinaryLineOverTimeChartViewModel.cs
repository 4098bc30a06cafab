/*
 * View model for a chart that plots one data source as a binary line over time, using the base
 * class's default 100 ms refresh and its Y auto-scaling.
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
    /// This class contains a stripped <see cref="BinaryLineOverTimeChart"/> implementation
    /// </summary>
    public class BinaryLineOverTimeChartViewModel : OverTimeChartViewModelBase, IBinaryLineOverTimeChartViewModel
    {
        public BinaryLineOverTimeChartViewModel(IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig,
            ChartSetting chartSetting, IResourceManager resourceManager, Func<double, ITimer> timerFactory) :
            base(xAxisConfig, yAxisConfig, chartSetting, resourceManager, timerFactory)
        {
        }

        public void SetGraph(string title, IOverTimeDataSource dataSource, Color color)
        {
            // The previous graph is cleared first, so each call leaves exactly one graph in the
            // collection. Unlike the bar chart, no refresh time is passed to the graph.
            ValueOverTimeGraphs.Clear();
            var barOverTimeGraph = new BinaryLineOverTimeGraph(title, Lc, ScrollingAxisX, PrimaryAxisY, dataSource, color,
                ChartConfigurator);
            ValueOverTimeGraphs.Add(barOverTimeGraph);
        }
    }
}
