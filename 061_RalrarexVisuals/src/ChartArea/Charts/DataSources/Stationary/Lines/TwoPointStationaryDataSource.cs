/*
 * Builds a line series from a parameter set's two points, each scaled by the set's X and Y
 * factors, and optionally extends it flat to MinX and MaxX. StartRefreshTrigger publishes an
 * initial list through DataChanged and then hooks every parameter's ValueChanged, so each later
 * change publishes a fresh list. StopRefreshTrigger and Dispose both unhook that same handler.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.SensorPlugin;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class TwoPointStationaryDataSource : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger
{
    public event DataAddedHandler? DataChanged;

    /// <summary>
    /// When true, only the two scaled points are produced, without the horizontal edge segments.
    /// </summary>
    private readonly bool _cutEdgesOff;

    private readonly TwoPointParameterSet _parameterSet;

    public TwoPointStationaryDataSource(TwoPointParameterSet parameterSet, bool cutEdgesOff = false)
    {
        _parameterSet = parameterSet ?? throw new ArgumentNullException(nameof(parameterSet));

        _cutEdgesOff = cutEdgesOff;
    }

    public void StartRefreshTrigger()
    {
        DataChanged?.Invoke(this, GenerateNewSamples());

        _parameterSet.GetParameters().ForEach(parameter => { parameter.ValueChanged += Parameter_ValueChanged; });
    }

    public void StopRefreshTrigger()
    {
        _parameterSet.GetParameters().ForEach(parameter => { parameter.ValueChanged -= Parameter_ValueChanged; });
    }

    public void Dispose()
    {
        _parameterSet.GetParameters().ForEach(parameter => { parameter.ValueChanged -= Parameter_ValueChanged; });
    }

    /// <summary>
    /// With X1=2, Y1=3, X2=5, Y2=4, both factors 2, MinX 0, MaxX 20 and edges on, the result is
    /// (0,6), (4,6), (10,8), (20,8); MinX and MaxX are used without scaling.
    /// </summary>
    private IEnumerable<Point> GenerateNewSamples()
    {
        var x1 = _parameterSet.X1 * _parameterSet.XFactor;
        var y1 = _parameterSet.Y1 * _parameterSet.YFactor;

        var x2 = _parameterSet.X2 * _parameterSet.XFactor;
        var y2 = _parameterSet.Y2 * _parameterSet.YFactor;

        var points = new List<Point>();
        
        if (!_cutEdgesOff)
        {
            points.Add(new Point(_parameterSet.MinX, _parameterSet.Y1 * _parameterSet.YFactor));
        }

        points.Add(new Point(x1, y1));
        points.Add(new Point(x2, y2));

        if (!_cutEdgesOff)
        {
            points.Add(new Point(_parameterSet.MaxX, _parameterSet.Y2 * _parameterSet.YFactor));
        }

        return points;
    }

    private void Parameter_ValueChanged(object? sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        DataChanged?.Invoke(this, GenerateNewSamples());
    }
}
