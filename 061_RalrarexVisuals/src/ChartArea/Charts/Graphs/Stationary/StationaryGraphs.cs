/*
 * Holds a list of stationary graphs and passes each operation on to every one of them: starting
 * and stopping refresh, disposal, exporting points and combined axis ranges. The min/max methods
 * fold every graph's values into one range and return null when no graph contributes any.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.Stationary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using Common.SensorPlugin;
    using Common.Utils;

    using Data;

    public class StationaryGraphs : IHaveStartAndStoppableRefreshTrigger, IDisposable
    {
        public List<IStationaryGraph> Graphs { get; } = new List<IStationaryGraph>();

        public void Dispose()
        {
            Clear();
        }

        public void StartRefreshTrigger()
        {
            Graphs.ForEach(graph =>
            {
                graph.StartRefreshTrigger();
            });
        }

        public void StopRefreshTrigger()
        {
            Graphs.ForEach(graph =>
            {
                graph.StopRefreshTrigger();
            });
        }

        /// <summary>
        /// Adding a graph does not start its refresh.
        /// </summary>
        public void Add(IStationaryGraph graph)
        {
            Graphs.Add(graph);
        }

        public void Clear()
        {
            Graphs.DisposeItems();
        }

        public IEnumerable<IChartData> GetData()
        {
            // ToList reads each graph's points once, when this method is called.
            return Graphs
                .Select(graph => new ChartLineData(graph.GetValuesAsPoints()))
                .ToList();
        }

        public Tuple<double, double> GetXMinMax()
        {
            // Sentinels: any real point replaces them, so sentinels left unchanged mean every
            // graph was empty.
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            foreach (IStationaryGraph graph in Graphs)
            {
                IEnumerable<Point> points = graph.GetValuesAsPoints();
                // Empty graphs are skipped, so Min and Max, which throw on an empty sequence,
                // never see one.
                if (points.Any())
                {
                    if (points.Min(point => point.X) < minX)
                    {
                        minX = points.Min(point => point.X);
                    }
                    if (points.Max(point => point.X) > maxX)
                    {
                        maxX = points.Max(point => point.X);
                    }
                }
            }
            return minX != double.MaxValue || maxX != double.MinValue
                ? Tuple.Create(minX, maxX)
                : null;
        }

        public Tuple<double, double> GetYMinMax(double rangeXMin, double rangeXMax)
        {
            // Same sentinel scheme, but graphs whose GetYMinMax returns null are skipped.
            double min = double.MaxValue;
            double max = double.MinValue;
            foreach (IStationaryGraph graph in Graphs)
            {
                Tuple<double, double> minMaxWithinRange = graph.GetYMinMax(rangeXMin, rangeXMax);
                if (minMaxWithinRange == null)
                {
                    continue;
                }
                var (minWithinRange, maxWithinRange) = minMaxWithinRange;
                if (minWithinRange < min)
                {
                    min = minWithinRange;
                }
                if (maxWithinRange > max)
                {
                    max = maxWithinRange;
                }
            }
            // With no contributing graph, max - min is double.MinValue - double.MaxValue, which
            // overflows to negative infinity, so that result means no range and yields null.
            return max - min != double.NegativeInfinity
                ? Tuple.Create(min, max)
                : null;
        }
    }
}
