/*
 * Builds on the octet-string line data source by placing the decoded Y values evenly across an X
 * range. The range is read from two numeric parameters. While the refresh trigger runs, a change
 * to either bound parameter redraws the points. The base class converts bytes to Y values, and
 * this class only assigns the X coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class OctetStringBoundXRangeDataSource : OctetStringDataSource
{
    private readonly INumericParameter _boundMaxRangeParameter;
    private readonly INumericParameter _boundMinRangeParameter;

    public OctetStringBoundXRangeDataSource(IOctetStringParameter dataParameter,
        INumericParameter boundMinRangeParameter, INumericParameter boundMaxRangeParameter,
        Func<byte[], IEnumerable<double>> bytesToPointYValuesConversionFunc)
        : base(dataParameter, bytesToPointYValuesConversionFunc)
    {
        _boundMinRangeParameter = boundMinRangeParameter;
        _boundMaxRangeParameter = boundMaxRangeParameter;
    }

    public override void StartRefreshTrigger()
    {
        base.StartRefreshTrigger();

        // `_isDisposed` belongs to the base class. Once disposed, the bound parameters are not
        // subscribed to.
        if (_isDisposed)
        {
            return;
        }

        _boundMinRangeParameter.ValueChanged += BoundRangeParameter_ValueChanged;
        _boundMaxRangeParameter.ValueChanged += BoundRangeParameter_ValueChanged;
    }

    public override void StopRefreshTrigger()
    {
        base.StopRefreshTrigger();
        
        if (_isDisposed)
        {
            return;
        }

        // This mirrors `StartRefreshTrigger`, so the handlers attached there are removed here.
        _boundMinRangeParameter.ValueChanged -= BoundRangeParameter_ValueChanged;
        _boundMaxRangeParameter.ValueChanged -= BoundRangeParameter_ValueChanged;
    }

    protected override IEnumerable<Point> ConvertDataToPoints(byte[] data)
    {
        var points = base.ConvertDataToPoints(data).ToArray();
        var pointCount = points.Length;

        // The bounds are read once per conversion. The lambdas below use these captured values
        // even though `Select` runs lazily.
        var minRange = _boundMinRangeParameter.ScaledValue;
        var maxRange = _boundMaxRangeParameter.ScaledValue;
        var range = maxRange - minRange;

        // With a single point, it is centred in the range: min 0 and max 10 put it at X 5. Empty
        // input stays empty.
        if (pointCount <= 1)
        {
            return points.Select(point =>
            {
                point.X = minRange + (range / 2);
                return point;
            });
        }

        // The first point lands on min and the last on max. For example, min 0, max 10 and 5
        // points give an increment of 2.5, so X is 0, 2.5, 5, 7.5 and 10.
        var rangeIncrement = range / (pointCount - 1);
        return points.Select((point, index) =>
        {
            // `Point` is a struct, so the lambda changes its own copy and returns it.
            point.X = minRange + (rangeIncrement * index);
            return point;
        });
    }

    private void BoundRangeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateDataPoints();
    }
}
