/*
 * Mirrors an IDeviceStateHandler's sensor state and status text into bindable properties for the
 * right pane's device state display. Values arrive only through the handler's StateChanged and
 * TextChanged events, which are subscribed at construction and released in Dispose.
 */
using Ralrarex.Plugins.Sensors.R600V.Groups.GroupComponents;
using Caliburn.Micro;
using System;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.DeviceState;

public sealed class DeviceStateViewModel : Screen, IDisposable
{
    private readonly IDeviceStateHandler _deviceStateHandler;
    private SensorState _sensorState;
    /// <summary>
    /// Shown until the handler raises its first TextChanged; SensorState likewise holds the enum's
    /// default value until the first StateChanged.
    /// </summary>
    private string _sensorStateText = "No Error";

    public DeviceStateViewModel(IDeviceStateHandler deviceStateHandler)
    {
        _deviceStateHandler = deviceStateHandler;
        _deviceStateHandler.StateChanged += DeviceStateHandler_StateChanged;
        _deviceStateHandler.TextChanged += DeviceStateHandler_TextChanged;
    }

    public override string DisplayName => "Device State";

    public SensorState SensorState
    {
        get => _sensorState;
        // Private setters leave the handler's events as the only source of values; Set raises
        // change notification for the bound view.
        private set => Set(ref _sensorState, value);
    }

    public string SensorStateText
    {
        get => _sensorStateText;
        private set => Set(ref _sensorStateText, value);
    }

    public void Dispose()
    {
        _deviceStateHandler.StateChanged -= DeviceStateHandler_StateChanged;
        _deviceStateHandler.TextChanged -= DeviceStateHandler_TextChanged;
    }

    private void DeviceStateHandler_TextChanged(object sender, string e)
    {
        SensorStateText = e;
    }

    private void DeviceStateHandler_StateChanged(object sender, SensorState e)
    {
        SensorState = e;
    }
}
