/*
 * Chart view model for stationary graphs. Line and point graphs are built on the base class's
 * primary axes and chart configurator and kept in one StationaryGraphs collection. Refresh, data
 * retrieval, disposal and autoscale ranges are all delegated to that collection, and the autoscale
 * ranges only ever grow relative to the previous descriptor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.Stationary;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Types;

public class StationaryChartViewModel
    : ChartViewModelBase, IStationaryChartViewModel
{
    private readonly StationaryGraphs _stationaryGraphs = new();

    public StationaryChartViewModel(IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig,
        ChartSetting chartSetting, IResourceManager resourceManager)
        : base(xAxisConfig, yAxisConfig, chartSetting, resourceManager)
    {
    }

    public void AddLineGraph(string title,
        IStationaryDataSource graphDataSource, Color color)
    {
        // Data sources that implement IPrimaryAxesAssignable receive the primary axes before the
        // graph is built from them.
        if (graphDataSource is IPrimaryAxesAssignable assignable)
        {
            assignable.AssignPrimaryAxes(PrimaryAxisX, PrimaryAxisY);
        }

        _stationaryGraphs.Add(new LineStationaryGraph(title, Lc,
            PrimaryAxisX, PrimaryAxisY,
            graphDataSource, color, ChartConfigurator));
    }

    public void AddPointGraph(IPointStationaryDataSource graphDataSource,
        Color color)
    {
        _stationaryGraphs.Add(new PointStationaryGraph(Lc,
            PrimaryAxisX,
            PrimaryAxisY,
            graphDataSource, color, ChartConfigurator));
    }

    public void ClearGraphs()
    {
        _stationaryGraphs.Clear();
    }

    public override void Dispose()
    {
        _stationaryGraphs.Dispose();
        base.Dispose();
    }

    public override void StartRefreshTrigger()
    {
        // While paused, no refresh is started; stopping is forwarded regardless of the pause
        // state.
        if(IsPaused)
        {
            return;
        }

        _stationaryGraphs.StartRefreshTrigger();
    }

    public override void StopRefreshTrigger()
    {
        _stationaryGraphs.StopRefreshTrigger();
    }

    protected override IEnumerable<IChartData> GetData()
    {
        return _stationaryGraphs.GetData();
    }

    protected override AutoScaleDescriptor GetAutoScaleXDescriptor(
        AutoScaleDescriptor lastAutoScaleDescriptor)
    {
        var requestedRange = _stationaryGraphs.GetXMinMax();
        return CreateAutoScaleDescriptorFor(requestedRange, lastAutoScaleDescriptor);
    }

    protected override AutoScaleDescriptor GetAutoScaleYDescriptor(
        AutoScaleDescriptor lastAutoScaleDescriptor)
    {
        // The Y range is requested over the current X axis span, from its minimum to its maximum.
        var requestedRange = _stationaryGraphs.GetYMinMax(PrimaryAxisX.Minimum, PrimaryAxisX.Maximum);
        return CreateAutoScaleDescriptorFor(requestedRange, lastAutoScaleDescriptor);
    }

    private AutoScaleDescriptor CreateAutoScaleDescriptorFor(
        Tuple<double, double> range, AutoScaleDescriptor lastAutoScaleDescriptor)
    {
        // A null range yields a null descriptor.
        if(range == null)
        {
            return null;
        }

        double min = range.Item1;
        double max = range.Item2;

        // The range only widens. With a last descriptor of 0..10, a new range of 2..8 stays 0..10,
        // while -5..12 is kept as -5..12. With no last descriptor, the lifted comparisons against
        // null are false, so the new range is used as is.
        if(min > lastAutoScaleDescriptor?.MinValue)
        {
            min = lastAutoScaleDescriptor.MinValue;
        }

        if(max < lastAutoScaleDescriptor?.MaxValue)
        {
            max = lastAutoScaleDescriptor.MaxValue;
        }

        // The step function is ten times the smallest change the Y number format can display.
        return new AutoScaleDescriptor(min, max,
            x => NumberFormatAxisY.GetSmallestDisplayableValueChange(x) * 10d, 10d);
    }
}
