/*
 * Shows a warning in the right pane when the R600V reports that data packages carry the wrong
 * destination address. It reads the device model's current receive state at construction, then
 * follows DataReceiveStateChanged events until it is disposed. The tooltip text stays fixed; only
 * visibility changes.
 */
using Ralrarex.Common.J1939.Device;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Caliburn.Micro;
using System;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.DeviceState;

public sealed class DataReceiveWarningViewModel : Screen, IDisposable
{
    private const string WrongDestinationAddressMessage = "To receive data packages set the \"PDU1 destination address\" parameter to global (0xFF).";

    private readonly R600VDeviceModelBase _deviceModel;
    private string _warningToolTip;
    private bool _warningVisible;

    public DataReceiveWarningViewModel(R600VDeviceModelBase deviceModel)
    {
        _deviceModel = deviceModel;
        // Subscribing before reading the current state means a change that arrives in between is
        // not missed.
        _deviceModel.DataReceiveStateChanged += DeviceModelDataReceiveStateChanged;

        WarningToolTip = WrongDestinationAddressMessage;
        WarningVisible = IsWarningVisible(_deviceModel.DataReceiveState);
    }

    public override string DisplayName => "Data receive warning";

    public string WarningToolTip
    {
        get => _warningToolTip;
        set => Set(ref _warningToolTip, value);
    }

    public bool WarningVisible
    {
        get => _warningVisible;
        set => Set(ref _warningVisible, value);
    }

    public void Dispose()
    {
        // Dispose must be called to detach the handler; otherwise the device model keeps this view
        // model referenced and keeps updating it.
        _deviceModel.DataReceiveStateChanged -= DeviceModelDataReceiveStateChanged;
    }

    private void DeviceModelDataReceiveStateChanged(object sender, DataReceiveStateEventArgs e)
    {
        WarningVisible = IsWarningVisible(e.DataReceiveState);
    }

    private bool IsWarningVisible(DataReceiveState currentState)
    {
        // Every other receive state hides the warning.
        return currentState == DataReceiveState.WrongDestinationAddress;
    }
}
