/*
 * Polls a string parameter holding Base64 text, decodes it to bytes, and publishes the Y values
 * from the injected conversion function as chart points. StartRefreshTrigger publishes immediately
 * and starts the timer, and each Elapsed event repeats the update. Once disposed, Start and Stop
 * only log. The X axis is scaled so that indices 0 to 255 map onto 0 to 100.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class StringPointArrayDataSource : IStationaryDataSource
{
    private static readonly ILogger Logger = Common.Logging.Logger<StringPointArrayDataSource>.Create();
    private readonly Func<byte[], IEnumerable<double>> _bytesToPointYValuesConversionFunc;
    private readonly IStringParameter _dataParameter;
    protected bool _isDisposed;
    private ITimer _refreshTrigger;

    public StringPointArrayDataSource(IStringParameter dataParameter,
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
        // A null or empty string raises no event at all, so listeners keep the last points they
        // received; text that is not valid Base64 makes Convert.FromBase64String throw a
        // FormatException out of this method.
        if (string.IsNullOrEmpty(_dataParameter.Value)) return;
        DataChanged?.Invoke(this, ConvertDataToPoints(Convert.FromBase64String(_dataParameter.Value)));
    }

    protected virtual IEnumerable<Point> ConvertDataToPoints(byte[] data)
    {
        var yValues = data != null ? _bytesToPointYValuesConversionFunc.Invoke(data) : null;
        // The float cast avoids integer division: index 51 gives 51 / 255 * 100 = 20, and index
        // 255 gives 100.
        return yValues?.Select((yValue, index) => new Point((float)index / 255 * 100, yValue)) ??
               Enumerable.Empty<Point>();
    }

    private void InitRefreshTrigger()
    {
        _refreshTrigger = new Common.Utils.Timer(1000);
        _refreshTrigger.Elapsed += RefreshTrigger_OnElapsed;
    }

    private void RefreshTrigger_OnElapsed(object sender, ElapsedEventArgs e)
    {
        try
        {
            // The handler is detached during the update and restored in finally, so a throwing
            // decode or subscriber does not leave the timer without its handler.
            _refreshTrigger.Elapsed -= RefreshTrigger_OnElapsed;
            UpdateDataPoints();
        }
        finally
        {
            _refreshTrigger.Elapsed += RefreshTrigger_OnElapsed;
        }
    }
}
