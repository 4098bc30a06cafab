/*
 * Wraps the direct USB connection as a Flex master holding at most one transmitter. Connect opens
 * the connection and keeps its API; ConnectFlexDevice connects first if needed and then builds the
 * sensor through the factory over that API; Disconnect drops the sensor before closing the
 * connection. Connected and State follow only whether the API is held, and StateChanged and
 * SubDevicesChanged report each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Connection;

/// <summary>
/// The direct USB interface as a Flex master: connected, it holds the interface's API; its
/// transmitter is connected through the sensor factory over that API. The interface has no power
/// switch.
/// </summary>
public class FlexDirectUsbMaster : IFlexMaster
{
    private readonly FlexDirectUsbConnection _connection;
    private readonly IFlexSensorFactory _sensorFactory;
    private IFlexApi _api;
    private IFlexSensor _sensor;

    public FlexDirectUsbMaster(FlexDirectUsbConnection connection, IFlexSensorFactory sensorFactory)
    {
        _connection = connection;
        _sensorFactory = sensorFactory;
    }

    public event EventHandler<DeviceStateChangedEventArgs> StateChanged;
    public event EventHandler SubDevicesChanged;
    public event EventHandler<DeviceOfflineDetectedEventArgs> DeviceOfflineDetected;

    /// <summary>
    /// Before connecting there is no API, so the identity falls back to a device info that carries
    /// only the interface's name.
    /// </summary>
    public IIdentity Identity => new FlexDeviceIdentity(_api?.DeviceInfo ?? new DeviceInfo { Name = "FlexTop USB interface" });
    public IEnumerable<IDevice> SubDevices => _sensor == null ? Enumerable.Empty<IDevice>() : new IDevice[] { _sensor };
    public bool Connected => _api != null;
    public IDeviceConnectionParameters ConnectionParameters => _connection.ConnectionParameters;
    public Common.Devices.DeviceState State => Connected ? Common.Devices.DeviceState.Online : Common.Devices.DeviceState.Offline;
    public bool DirectlyConnected => true;
    public IEnumerable<IApiExtension> Extensions => _api?.Extensions ?? Enumerable.Empty<IApiExtension>();

    public async Task Connect()
    {
        // The state is read before the await, so the event reports Offline to Online. If the
        // connection already held an API, it reports Online to Online.
        var oldState = State;
        _api = (IFlexApi)await _connection.ConnectAsync();
        StateChanged?.Invoke(this, new DeviceStateChangedEventArgs(oldState, State));
    }

    public async Task Disconnect()
    {
        var oldState = State;
        // The sensor goes first, while _api still exists, because DisconnectFlexDevice calls
        // through it.
        await DisconnectFlexDevice();
        await _connection.DisconnectAsync();
        _api = null;
        StateChanged?.Invoke(this, new DeviceStateChangedEventArgs(oldState, State));
    }

    public async Task<IFlexSensor> ConnectFlexDevice(IEnumerable<FlexDescription> deviceDescription)
    {
        if (_api == null)
        {
            await Connect();
        }

        // DoPowerCycle is handed over as the power-cycle callback and completes at once.
        _sensor = await _sensorFactory.ConnectFlexSensor(deviceDescription.ToList(), _api, DoPowerCycle, CancellationToken.None);
        SubDevicesChanged?.Invoke(this, EventArgs.Empty);
        return _sensor;
    }

    public async Task DisconnectFlexDevice()
    {
        if (_sensor == null)
        {
            return;
        }

        // The sensor is cleared before the await, so a call made meanwhile returns early instead
        // of disconnecting twice.
        _sensor = null;
        await (_api?.DisconnectFlexDevice() ?? Task.CompletedTask);
        SubDevicesChanged?.Invoke(this, EventArgs.Empty);
    }

    public Task DoPowerCycle() => Task.CompletedTask;
}
