/*
 * Turns the byte array of an octet-string parameter into chart points by polling it on a timer.
 * The injected function converts the bytes to Y values, and each value's position becomes its X.
 * StartRefreshTrigger publishes immediately and starts the timer; each Elapsed event republishes
 * the current value. After Dispose, the disposed flag makes Start and Stop log and return instead
 * of touching the disposed timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class OctetStringDataSource : IStationaryDataSource
{
    private static readonly ILogger Logger = Common.Logging.Logger<OctetStringDataSource>.Create();
    private readonly Func<byte[], IEnumerable<double>> _bytesToPointYValuesConversionFunc;
    private readonly IOctetStringParameter _dataParameter;
    protected bool _isDisposed;
    private ITimer _refreshTrigger;

    public OctetStringDataSource(IOctetStringParameter dataParameter,
        Func<byte[], IEnumerable<double>> bytesToPointYValuesConversionFunc)
    {
        _dataParameter = dataParameter;
        _bytesToPointYValuesConversionFunc = bytesToPointYValuesConversionFunc;
        InitRefreshTrigger();
    }

    public event DataAddedHandler DataChanged;

    public virtual void StartRefreshTrigger()
    {
        if (_isDisposed)
        {
            Logger.Debug("Tried to start trigger for disposed object.");
            return;
        }

        UpdateDataPoints();
        _refreshTrigger.Start();
    }

    public virtual void StopRefreshTrigger()
    {
        if (_isDisposed)
        {
            Logger.Debug("Tried to stop trigger for disposed object.");
            return;
        }

        _refreshTrigger.Stop();
    }

    public void Dispose()
    {
        _isDisposed = true;
        _refreshTrigger.Stop();
        _refreshTrigger.Elapsed -= RefreshTrigger_OnElapsed;
        _refreshTrigger.Dispose();
    }

    protected void UpdateDataPoints()
    {
        // A null parameter value still raises DataChanged, with an empty sequence.
        DataChanged?.Invoke(this, ConvertDataToPoints(_dataParameter.Value));
    }

    protected virtual IEnumerable<Point> ConvertDataToPoints(byte[] data)
    {
        // X is the raw index, so Y values [3.0, 7.5] become the points (0, 3.0) and (1, 7.5).
        var yValues = data != null ? _bytesToPointYValuesConversionFunc.Invoke(data) : null;
        return yValues?.Select((yValue, index) => new Point(index, yValue)) ??
               Enumerable.Empty<Point>();
    }

    private void InitRefreshTrigger()
    {
        // The timer is created and wired in the constructor but runs only after
        // StartRefreshTrigger.
        _refreshTrigger = new Common.Utils.Timer(1000);
        _refreshTrigger.Elapsed += RefreshTrigger_OnElapsed;
    }

    private void RefreshTrigger_OnElapsed(object sender, ElapsedEventArgs e)
    {
        // The handler detaches itself while it updates and reattaches in finally, so an exception
        // from the update or from a DataChanged subscriber still leaves it subscribed.
        try
        {
            _refreshTrigger.Elapsed -= RefreshTrigger_OnElapsed;
            UpdateDataPoints();
        }
        finally
        {
            _refreshTrigger.Elapsed += RefreshTrigger_OnElapsed;
        }
    }
}
