/*
 * Groups line graphs so they can be started, stopped, cleared and queried as one unit. Each
 * refresh call goes out to every graph in list order. GetData wraps each graph's points in a
 * ChartLineData, and GetYMinMax merges the Y bounds of every graph over an X window. The public
 * Graphs list is the shared state: Add appends to it and Clear disposes its items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.Data;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.Stationary
{
    public class LineStationaryGraphs : IHaveStartAndStoppableRefreshTrigger, IDisposable
    {
        public List<LineStationaryGraph> Graphs { get; } = new List<LineStationaryGraph>();

        public void Dispose()
        {
            Clear();
        }

        public void StartRefreshTrigger()
        {
            Graphs.ForEach(graph => graph.StartRefreshTrigger());
        }

        public void StopRefreshTrigger()
        {
            Graphs.ForEach(graph => graph.StopRefreshTrigger());
        }

        public void Add(LineStationaryGraph graph)
        {
            Graphs.Add(graph);
        }

        public void Clear()
        {
            Graphs.DisposeItems();
        }

        public IEnumerable<IChartData> GetData()
        {
            return Graphs.Select(graph => new ChartLineData(graph.GetValuesAsPoints())).ToList();
        }

        /// <summary>
        /// Graphs that return null have no bounds in the window and are skipped. The seeds start
        /// inverted so the first real bound replaces them. For example, graphs giving (2,5) and
        /// (-1,3) yield (-1,5).
        /// </summary>
        public Tuple<double, double> GetYMinMax(double rangeXMin, double rangeXMax)
        {
            var calculatedYMin = double.MaxValue;
            var calculatedYMax = double.MinValue;

            foreach (var graph in Graphs)
            {
                var currentYSet = graph.GetYMinMax(rangeXMin, rangeXMax);
                if (currentYSet == null)
                {
                    continue;
                }
                var (currentYSetMin, currentYSetMax) = currentYSet;
                if (currentYSetMin < calculatedYMin)
                {
                    calculatedYMin = currentYSetMin;
                }
                if (currentYSetMax > calculatedYMax)
                {
                    calculatedYMax = currentYSetMax;
                }
            }

            // If no graph supplied bounds, the seeds are untouched and double.MinValue minus
            // double.MaxValue overflows to negative infinity. That result signals that there is no
            // Y range to report.
            var difference = calculatedYMax - calculatedYMin;
            if (difference == double.NegativeInfinity)
            {
                return null;
            }

            return new Tuple<double, double>(calculatedYMin, calculatedYMax);
        }
    }
}
