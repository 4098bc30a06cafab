/*
 * Turns the device model's reversible and irreversible error-code signals into sensor-state and
 * text notifications, and falls back to a no-error state once no error signal has arrived for
 * three seconds. The constructor subscribes to both signals and prepares a timer. Each error
 * signal restarts that timer and raises both events with the reported code. When the timer ticks
 * it stops itself and announces no error. Dispose stops the timer and removes all three handlers.
 */
using System;
using System.Windows.Threading;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Groups.GroupComponents;
using Ralrarex.Plugins.Sensors.R600V.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.DeviceState;

/// <summary>
/// Change device state based on <see cref="ReversibleErrorCodeSignal"/> and <see cref="IrreversibleErrorCodeSignal"/> values
/// </summary>
public class ComplexDeviceStateHandler : IDeviceStateHandler
{
    #region Private Readonly Fields

    /// <summary>
    /// One timer is shared by both error handlers, so the most recent error signal of either kind
    /// decides when the fallback fires.
    /// </summary>
    private readonly DispatcherTimer _fallbackToNoErrorTimer;
    private readonly IrreversibleErrorCodeSignal _irreversibleErrorCodeSignal;
    private readonly ReversibleErrorCodeSignal _reversibleErrorCodeSignal;

    #endregion


    #region  c'tors

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="deviceModel">R600V device model</param>
    public ComplexDeviceStateHandler(R600VDeviceModelBase deviceModel)
    {
        _reversibleErrorCodeSignal = deviceModel.GetSignal<ReversibleErrorCodeSignal>();
        _irreversibleErrorCodeSignal = deviceModel.GetSignal<IrreversibleErrorCodeSignal>();

        _reversibleErrorCodeSignal.Signaled += ReversibleErrorCodeSignal_Signaled;
        _irreversibleErrorCodeSignal.Signaled += IrreversibleErrorCodeSignal_Signaled;

        // With a 3 s interval, errors at t=0 s and t=2 s give a no-error notification at t=5 s.
        _fallbackToNoErrorTimer = new DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(3)
        };

        _fallbackToNoErrorTimer.Tick += FallbackToNoErrorTimer_Tick;
    }

    #endregion

    #region IDeviceStateHandler Implementation

    public event EventHandler<SensorState>? StateChanged;

    public event EventHandler<string>? TextChanged;

    public void Dispose()
    {
        // Stopping first means no further tick can raise NoError after disposal.
        _fallbackToNoErrorTimer.Stop();
        _fallbackToNoErrorTimer.Tick -= FallbackToNoErrorTimer_Tick;

        _reversibleErrorCodeSignal.Signaled -= ReversibleErrorCodeSignal_Signaled;
        _irreversibleErrorCodeSignal.Signaled -= IrreversibleErrorCodeSignal_Signaled;
    }

    #endregion

    #region Private Handlers

    private void FallbackToNoErrorTimer_Tick(object? sender, EventArgs e)
    {
        // Stopping here makes the fallback fire once per error burst until another signal restarts
        // it.
        _fallbackToNoErrorTimer.Stop();
        StateChanged?.Invoke(this, SensorState.NoError);
        TextChanged?.Invoke(this, "No Error");
    }

    private void IrreversibleErrorCodeSignal_Signaled(object? sender, StateSignaledEventArgs e)
    {
        // Stop then Start resets the countdown, so the full interval runs from this signal and not
        // from an earlier one.
        _fallbackToNoErrorTimer.Stop();
        _fallbackToNoErrorTimer.Start();

        StateChanged?.Invoke(this, SensorState.IrreversibleError);
        TextChanged?.Invoke(this, $"Irreversible error: code {e.Value}");
    }

    private void ReversibleErrorCodeSignal_Signaled(object? sender, StateSignaledEventArgs e)
    {
        _fallbackToNoErrorTimer.Stop();
        _fallbackToNoErrorTimer.Start();

        StateChanged?.Invoke(this, SensorState.ReversibleError);
        TextChanged?.Invoke(this, $"Reversible error: code {e.Value}");
    }

    #endregion
}
