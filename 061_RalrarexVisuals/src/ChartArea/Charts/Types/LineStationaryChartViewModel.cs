/*
 * A line chart view model that owns a LineStationaryGraphs collection and routes graph creation,
 * data retrieval, refresh triggers and Y auto-scaling through it. AddGraph builds each graph
 * against the current primary axes. GetData and the auto-scale descriptor reach the base class
 * through overrides. Dispose tears down the graphs before the base.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.Stationary;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using System.Windows.Media;
using Ralrarex.Common.Resources;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Types
{
    public class LineStationaryChartViewModel :
        ChartViewModelBase,
        ILineStationaryChartViewModel
    {
        private readonly LineStationaryGraphs _lineStationaryGraphs = new LineStationaryGraphs();

        public LineStationaryChartViewModel(
            IChartAxisConfig xAxisConfig,
            IChartAxisConfig yAxisConfig,
            IResourceManager resourceManager)
            : base(xAxisConfig, yAxisConfig, resourceManager)
        {
        }

        public void AddGraph(string title, IStationaryDataSource graphDataSource, Color color)
        {
            // A data source that implements IPrimaryAxesAssignable is given the same primary axes
            // as the graph, before the graph is created.
            if (graphDataSource is IPrimaryAxesAssignable assignable)
            {
                assignable.AssignPrimaryAxes(PrimaryAxisX, PrimaryAxisY);
            }

            var graph = new LineStationaryGraph(title, Lc, PrimaryAxisX, PrimaryAxisY, graphDataSource, color, ChartConfigurator);
            _lineStationaryGraphs.Add(graph);
        }

        public void ClearGraphs()
        {
            _lineStationaryGraphs.Clear();
        }

        public override void Dispose()
        {
            _lineStationaryGraphs.Dispose();
            base.Dispose();
        }

        protected override IEnumerable<IChartData> GetData()
        {
            return _lineStationaryGraphs.GetData();
        }

        public override void StartRefreshTrigger()
        {
            // While paused, starting is a no-op, so the graphs stay frozen. Stopping is not gated
            // this way.
            if (IsPaused)
            {
                return;
            }

            _lineStationaryGraphs.StartRefreshTrigger();
        }

        public override void StopRefreshTrigger()
        {
            _lineStationaryGraphs.StopRefreshTrigger();
        }

        protected override AutoScaleDescriptor GetAutoScaleYDescriptor()
        {
            // Y bounds are taken only from points inside the current X axis window. A null result
            // means no graph had data there.
            var minMax = _lineStationaryGraphs.GetYMinMax(PrimaryAxisX.Minimum, PrimaryAxisX.Maximum);
            if (minMax == null)
            {
                return null;
            }

            var (min, max) = minMax;
            // When EqualsToOneThousandth treats min and max as equal, both are pushed out by one
            // so the axis keeps a nonzero span. For example, 4 and 4 become 3 and 5.
            if (min.EqualsToOneThousandth(max))
            {
                minMax = new Tuple<double, double>(min - 1, max + 1);
            }

            return new AutoScaleDescriptor(minMax.Item1, minMax.Item2, 10);
        }
    }
}
