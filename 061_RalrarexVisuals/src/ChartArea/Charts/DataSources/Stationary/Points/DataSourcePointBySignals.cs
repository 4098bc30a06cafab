/*
 * Tracks one chart point whose X and Y come from two numeric signals. PointChanged is raised when
 * either coordinate receives a value that EqualsToOneThousandth does not treat as equal to the
 * stored one. Values flow only while the refresh trigger runs: StartRefreshTrigger subscribes to
 * both signals, and StopRefreshTrigger unsubscribes; Dispose also calls StopRefreshTrigger.
 * Whether the point is active is decided by an optional callback.
 */
using System;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points;

public class DataSourcePointBySignals : IDataSourcePoint, IHaveStartAndStoppableRefreshTrigger, IDisposable
{
    public event EventHandler<PointChangedEventArgs>? PointChanged;

    private readonly INumericSignal _xValueSignal;
    private readonly INumericSignal _yValueSignal;

    private Func<IDataSourcePoint, bool>? _isActiveFunc;
    private double _xValue;
    private double _yValue;

    public DataSourcePointBySignals(string title, INumericSignal xValueSignal, INumericSignal yValueSignal)
    {
        Title = title;
        _xValueSignal = xValueSignal;
        _yValueSignal = yValueSignal;
    }

    /// <summary>
    /// Without a callback the point counts as active.
    /// </summary>
    public bool IsActive => _isActiveFunc?.Invoke(this) ?? true;
    public string Title { get; }

    public double XValue
    {
        get => _xValue;
        private set
        {
            // Near-equal updates are dropped so listeners are not notified for tiny changes. The
            // event carries both current coordinates, so a change to Y alone still reports the
            // stored X.
            if (_xValue.EqualsToOneThousandth(value))
            {
                return;
            }

            _xValue = value;
            PointChanged?.Invoke(this, new PointChangedEventArgs(XValue, YValue));
        }
    }

    public double YValue
    {
        get => _yValue;
        private set
        {
            if (_yValue.EqualsToOneThousandth(value))
            {
                return;
            }

            _yValue = value;
            PointChanged?.Invoke(this, new PointChangedEventArgs(XValue, YValue));
        }
    }

    public void AddIsActiveFunc(Func<IDataSourcePoint, bool> isActiveFunc)
    {
        // Replaces any earlier callback; only one is kept.
        _isActiveFunc = isActiveFunc;
    }

    public void Dispose()
    {
        StopRefreshTrigger();
    }

    public void StartRefreshTrigger()
    {
        _xValueSignal.Signaled += XValueSignal_Signaled;
        _yValueSignal.Signaled += YValueSignal_Signaled;
    }

    public void StopRefreshTrigger()
    {
        _xValueSignal.Signaled -= XValueSignal_Signaled;
        _yValueSignal.Signaled -= YValueSignal_Signaled;
    }

    private void XValueSignal_Signaled(object? sender, NumericSignaledEventArgs e)
    {
        // Takes the scaled value from the signal's event data, not a raw reading.
        XValue = e.ScaledValue;
    }

    private void YValueSignal_Signaled(object? sender, NumericSignaledEventArgs e)
    {
        YValue = e.ScaledValue;
    }
}
