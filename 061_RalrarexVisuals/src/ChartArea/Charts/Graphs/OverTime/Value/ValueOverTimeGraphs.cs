/*
 * Holds a set of value-over-time graphs and forwards update, reset, tooltip switching, data export
 * and a combined Y range to each of them. It listens to each added graph's property changes, so
 * its own LongestSamplingInterval raises a change whenever a graph's sampling interval changes.
 * Clear, also used by Dispose, removes those handlers and disposes the graphs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Caliburn.Micro;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Extensions;
using Ralrarex.Common.Utils;
using System.Collections.Generic;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;

public class ValueOverTimeGraphs : PropertyChangedBase, ICanResetData, IDisposable
{
    #region Public Properties

    public List<IValueOverTimeGraph> Graphs { get; } = new();

    public TimeSpan LongestSamplingInterval
    {
        get
        {
            if (!Graphs.Any()) return TimeSpan.Zero;
            return Graphs.Max(graph => graph.SamplingInterval);
        }
    }

    #endregion Public Properties

    #region Public Methods (2)

    public void Dispose()
    {
        Clear();
    }

    [SuppressMessage("Type Checking", "TypeISCheck:Check if 'is' pattern can be applied to type",
        Justification = "There is no 'mass applying' method.")]
    public void Clear()
    {
        // Handlers are removed before disposal so that no property change raised while a graph is
        // disposed reaches this collection.
        Graphs.Apply(graph =>
        {
            graph.PropertyChanged -= Graph_PropertyChanged;
        });

        Graphs.DisposeItems();

        NotifyOfPropertyChange(nameof(LongestSamplingInterval));
    }

    public IValueOverTimeGraph Add(IValueOverTimeGraph graph)
    {
        Graphs.Add(graph);
        graph.PropertyChanged += Graph_PropertyChanged;
        NotifyOfPropertyChange(nameof(LongestSamplingInterval));

        return graph;
    }

    [SuppressMessage("Performance", "CA1822:Mark members as static", Justification = "Well, no it needs to be a member.")]
    public void ResetData()
    {
        Graphs.ForEach(graph => graph.ResetData());
    }

    public void EnableValueTooltips()
    {
        // Only graphs deriving from OverTimeGraphBase have the tooltip switch; other
        // implementations are skipped.
        foreach (var graph in Graphs.OfType<OverTimeGraphBase>())
        {
            graph.ValueTooltipIsEnabled = true;
        }
    }

    public void DisableValueTooltips()
    {
        foreach (var graph in Graphs.OfType<OverTimeGraphBase>())
        {
            graph.ValueTooltipIsEnabled = false;
        }
    }

    #endregion Public Methods

    public void Update()
    {
        foreach (var graph in Graphs)
        {
            graph.Update();
        }
    }

    public IEnumerable<IChartData> GetData()
    {
        return Graphs.Select(graph => new ChartLineData(graph.GetValuesAsPoints()));
    }

    public Tuple<double, double>? GetYMinMax(double rangeXMin, double rangeXMax)
    {
        var minmaxY = double.MaxValue;
        var maxMinY = double.MinValue;

        // Example: graph ranges (1, 4) and (-2, 3), with a third graph returning null, give (-2,
        // 4).
        foreach (var (minY, maxY) in Graphs
            .Select(graph => graph.GetYMinMax(rangeXMin, rangeXMax))
            .Where(graphRangeY => graphRangeY is not null))
        {
            if (minY < minmaxY)
                minmaxY = minY;
            if (maxY > maxMinY)
                maxMinY = maxY;
        }

        // If no graph returned a range, both start values are untouched, and double.MinValue minus
        // double.MaxValue overflows to negative infinity, so null is returned.
        if (maxMinY - minmaxY != double.NegativeInfinity)
            return new Tuple<double, double>(minmaxY, maxMinY);

        return default;
    }

    #region Private Methods (1)

    private void Graph_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IOverTimeGraph.SamplingInterval))
        {
            NotifyOfPropertyChange(nameof(LongestSamplingInterval));
        }
    }

    #endregion Private Methods
}
