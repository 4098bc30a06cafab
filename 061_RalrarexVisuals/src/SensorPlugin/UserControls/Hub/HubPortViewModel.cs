/*
 * Mirrors two hub-port state signals as brushes for a view. Each Signaled event on pin 4, and on
 * pin 2 when a signal for it is given, turns the matching pin brush orange for value 1 and white
 * otherwise. Handlers are attached in the constructor and detached in Dispose, so Dispose must be
 * called to release the signal subscriptions.
 */
using System;
using System.Windows.Media;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;
using JetBrains.Annotations;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Hub;

public class HubPortViewModel : PropertyChangedBase, IDeviceDocComponent, IDisposable
{
    private readonly IStateSignal _stateSignalPin2;
    private readonly IStateSignal _stateSignalPin4;
    [CanBeNull]
    private Brush _pin2Color;
    private bool _pin2Visibility;
    private Brush _pin4Color;
    private Brush _pinLedLeftColor;
    private Brush _pinLedRightColor;

    public HubPortViewModel(IStateSignal stateSignalPin2, IStateSignal stateSignalPin4)
    {
        // Pin 4 is required, while pin 2 is optional.
        if (stateSignalPin4 == null)
            throw new ArgumentNullException(nameof(stateSignalPin4));

        _pin4Color = Brushes.White;
        _pinLedLeftColor = Brushes.White;
        _pinLedRightColor = Brushes.White;

        // Without a pin 2 signal, Pin2Visibility stays false and Pin2Color stays null, so the view
        // must tolerate a null brush.
        if (stateSignalPin2 != null)
        {
            Pin2Visibility = true;
            _pin2Color = Brushes.White;
            _stateSignalPin2 = stateSignalPin2;
            _stateSignalPin2.Signaled += PortPin2Signal_Signaled;
        }
        _stateSignalPin4 = stateSignalPin4;
        _stateSignalPin4.Signaled += PortPin4Signal_Signaled;
    }

    [CanBeNull]
    public Brush Pin2Color
    {
        get => _pin2Color;
        set => Set(ref _pin2Color, value);
    }

    public Brush Pin4Color
    {
        get => _pin4Color;
        set => Set(ref _pin4Color, value);
    }

    public Brush PinLedLeftColor
    {
        get => _pinLedLeftColor;
        set => Set(ref _pinLedLeftColor, value);
    }

    public Brush PinLedRightColor
    {
        get => _pinLedRightColor;
        set => Set(ref _pinLedRightColor, value);
    }

    public bool Pin2Visibility
    {
        get => _pin2Visibility;
        set => Set(ref _pin2Visibility, value);
    }

    public void Dispose()
    {
        // This null check mirrors the optional pin 2 subscription made in the constructor.
        if (_stateSignalPin2 != null)
        {
            _stateSignalPin2.Signaled -= PortPin2Signal_Signaled;
        }
        _stateSignalPin4.Signaled -= PortPin4Signal_Signaled;
    }

    private void PortPin2Signal_Signaled(object sender, StateSignaledEventArgs e)
    {
        // Only the exact value 1 gives orange, and 0, 2 or any other value gives white. Set raises
        // PropertyChanged only when the brush actually changes.
        Pin2Color = e.Value == 1 ? Brushes.Orange : Brushes.White;
    }

    private void PortPin4Signal_Signaled(object sender, StateSignaledEventArgs e)
    {
        Pin4Color = e.Value == 1 ? Brushes.Orange : Brushes.White;
    }
}
