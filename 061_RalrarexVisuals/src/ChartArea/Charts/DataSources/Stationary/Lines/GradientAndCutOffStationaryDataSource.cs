/*
 * Builds a two-point line segment for a stationary chart. A straight line runs through two
 * gradient points from the parameter set and is cut at the two Y values given by the cutting
 * parameters. StartRefreshTrigger publishes the segment once through DataChanged and then
 * subscribes to every non-null parameter, so each ValueChanged recomputes and republishes the
 * whole segment. StopRefreshTrigger and Dispose remove those subscriptions, and each Start call
 * adds one more subscription per parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class GradientAndCutOffStationaryDataSource : IStationaryDataSource
{
    private readonly GradientAndCutOffParameterSet _parameterSet;

    public GradientAndCutOffStationaryDataSource(GradientAndCutOffParameterSet parameterSet)
    {
        _parameterSet = parameterSet;
    }

    public event DataAddedHandler DataChanged;

    public void StartRefreshTrigger()
    {
        // The segment is published before subscribing, so listeners get the current line even if
        // no parameter ever changes.
        DataChanged?.Invoke(this, GenerateNewSamples());
        _parameterSet
            .GetParameters()
            .Where(parameter => parameter != null)
            .ForEach(parameter => parameter.ValueChanged += Parameter_ValueChanged);
    }

    public void StopRefreshTrigger()
    {
        _parameterSet
            .GetParameters()
            .Where(parameter => parameter != null)
            .ForEach(parameter => parameter.ValueChanged -= Parameter_ValueChanged);
    }

    public void Dispose()
    {
        _parameterSet
            .GetParameters()
            .Where(parameter => parameter != null)
            .ForEach(parameter => parameter.ValueChanged -= Parameter_ValueChanged);
    }

    private IEnumerable<Point> GenerateNewSamples()
    {
        // If any of the six parameters is null, an empty list is returned, and it is still raised
        // through DataChanged.
        if (_parameterSet.GradientParameter1OnX == null || _parameterSet.GradientParameter2OnX == null ||
            _parameterSet.GradientParameter1OnY == null || _parameterSet.GradientParameter2OnY == null ||
            _parameterSet.CuttingParameterStart == null || _parameterSet.CuttingParameterStop == null)
        {
            return new List<Point>();
        }

        var xGradientStart = _parameterSet.GradientParameter1OnX.ScaledValue;
        var xGradientStop = _parameterSet.GradientParameter2OnX.ScaledValue;
        var yGradientStart = _parameterSet.GradientParameter1OnY.ScaledValue;
        var yGradientStop = _parameterSet.GradientParameter2OnY.ScaledValue;
        var cutOffParameterStart = _parameterSet.CuttingParameterStart.ScaledValue;
        var cutOffParameterStop = _parameterSet.CuttingParameterStop.ScaledValue;

        var yDiff = yGradientStart - yGradientStop;
        var xDiff = xGradientStart - xGradientStop;
        // Slope a and intercept b of y = a*x + b through both gradient points; for example, the
        // points (0,0) and (2,4) give a = 2 and b = 0.
        var aGradient = yDiff / xDiff;
        var bOffset = yGradientStart - (aGradient * xGradientStart);
        // Solves x = (y - b) / a at each cutting Y value; with a = 2, b = 0 and cut values 2 and 6
        // this gives (1,2) and (3,6).
        var pointOnLine1 = new Point((cutOffParameterStart - bOffset) / aGradient,
            cutOffParameterStart);
        var pointOnLine2 = new Point((cutOffParameterStop - bOffset) / aGradient, cutOffParameterStop);
        // Ordering by X yields the segment left to right whichever cutting value is larger.
        var leftMostPoint = pointOnLine1.X < pointOnLine2.X ? pointOnLine1 : pointOnLine2;
        var rightMostPoint = pointOnLine1.X > pointOnLine2.X ? pointOnLine1 : pointOnLine2;
        return new List<Point>
        {
            leftMostPoint,
            rightMostPoint
        };
    }

    private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        DataChanged?.Invoke(this, GenerateNewSamples());
    }
}
