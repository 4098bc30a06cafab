/*
 * Produces a two-point line that is symmetric about the point (X offset, 0) and spans the
 * configured maximum X and Y values. It publishes the line once through DataChanged on start and
 * again on every parameter ValueChanged. Stop and Dispose unsubscribe. Parameters are used without
 * null checks here.
 */
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class MaxXyValueAndOffsetStationaryDataSource : IStationaryDataSource
{
    private readonly MaxXyValueAndOffsetParameterSet _parameterSet;

    public MaxXyValueAndOffsetStationaryDataSource(MaxXyValueAndOffsetParameterSet parameterSet)
    {
        _parameterSet = parameterSet;
    }

    public event DataAddedHandler DataChanged;

    public void StartRefreshTrigger()
    {
        DataChanged?.Invoke(this, GenerateNewSamples());
        _parameterSet
            .GetParameters()
            .ForEach(parameter => parameter.ValueChanged += Parameter_ValueChanged);
    }

    public void StopRefreshTrigger()
    {
        _parameterSet
            .GetParameters()
            .ForEach(parameter => parameter.ValueChanged -= Parameter_ValueChanged);
    }

    public void Dispose()
    {
        _parameterSet
            .GetParameters()
            .ForEach(parameter => parameter.ValueChanged -= Parameter_ValueChanged);
    }

    private IEnumerable<Point> GenerateNewSamples()
    {
        var maxYValue = _parameterSet.MaxValueParameterOnY.ScaledValue;
        var maxXValue = _parameterSet.MaxValueParameterOnX.ScaledValue;
        var xOffsetValue = _parameterSet.OffsetParameterOnX.ScaledValue;
        // For example, with maxX = 10, maxY = 5 and offset 2, the points are (12,5) and (-8,-5);
        // point2 comes first, so the list runs left to right when maxX is positive.
        var point1 = new Point(maxXValue + xOffsetValue, maxYValue);
        var point2 = new Point(-maxXValue + xOffsetValue, -maxYValue);

        return new List<Point>
        {
            point2,
            point1
        };
    }

    private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        DataChanged?.Invoke(this, GenerateNewSamples());
    }
}
