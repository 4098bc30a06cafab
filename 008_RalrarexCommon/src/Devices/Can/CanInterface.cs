/*
 * Connects to a CAN adapter and polls it. Connect takes the API from the connection, fills
 * identity and versions, builds one channel per channel API and starts a loop that calls the API's
 * cyclic task every 10 ms. The loop holds State at Online while those calls succeed and at Error
 * while they throw. StateChanged fires only on real changes. Disconnect cancels and awaits that
 * loop before it deinitializes the channels and closes the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// A CAN adapter reached through its connection: connecting takes the plugin's CAN API, makes and
/// initializes a channel for each channel API and runs the API's cyclic task, which reads what the
/// adapter received and sent, until disconnected. A failing cyclic task (the adapter was unplugged)
/// puts the interface into Error until it runs again.
/// </summary>
public class CanInterface : ICanInterface
{
    private static readonly ILogger Logger = Logger<CanInterface>.Create();
    private static readonly TimeSpan CyclePeriod = TimeSpan.FromMilliseconds(10);

    private readonly IDeviceConnection _connection;
    private readonly Lazy<IEnumerable<ICanDeviceManager>> _canDeviceManagers;

    private List<CanChannel> _channels = new List<CanChannel>();
    private CancellationTokenSource _cyclicTaskCts;
    private Task _cyclicTask;

    public CanInterface(IDeviceConnection connection, Lazy<IEnumerable<ICanDeviceManager>> canDeviceManagers)
    {
        _connection = connection;
        _canDeviceManagers = canDeviceManagers;
    }

    public event EventHandler<DeviceStateChangedEventArgs> StateChanged;

    public IIdentity Identity { get; private set; }

    public IEnumerable<IDevice> SubDevices => _channels;

    public IEnumerable<ICanChannel> Channels => _channels;

    public string HardwareVersion { get; private set; }

    public string FirmwareVersion { get; private set; }

    public string Manufacturer { get; private set; }

    public IDeviceConnectionParameters ConnectionParameters => _connection.ConnectionParameters;

    public DeviceState State { get; private set; }

    public bool Connected => State == DeviceState.Online;

    public async Task Connect()
    {
        try
        {
            // A null result throws here, and a result that is not an ICanApi fails the cast. Both
            // reach the catch below, which sets Error and rethrows.
            var api = (ICanApi)await _connection.ConnectAsync()
                      ?? throw new InvalidOperationException($"No CAN interface {ConnectionParameters} is plugged in.");
            Identity = new Identity(api.Name, api.UniqueId);
            HardwareVersion = api.HardwareVersion;
            FirmwareVersion = api.FirmwareVersion;
            Manufacturer = api.Manufacturer;
            _channels = api.ChannelApis.Select(channelApi => new CanChannel(this, channelApi, _canDeviceManagers)).ToList();
            _channels.ForEach(channel => channel.Initialize());

            _cyclicTaskCts = new CancellationTokenSource();
            // The first pass of the loop runs inside this call up to its first await, so its state
            // change happens before Online is set below.
            _cyclicTask = RunCyclicTask(api, _cyclicTaskCts.Token);
            SetState(DeviceState.Online);
        }
        catch
        {
            SetState(DeviceState.Error);
            throw;
        }
    }

    public async Task Disconnect()
    {
        // Cancelling ends the loop's delay with an OperationCanceledException, which the loop
        // catches, so awaiting the task completes without throwing. Before any Connect both fields
        // are null and the channel list is empty, so only the connection is closed.
        _cyclicTaskCts?.Cancel();
        if (_cyclicTask != null)
        {
            await _cyclicTask;
        }

        _channels.ForEach(channel => channel.DeInitialize());
        await _connection.DisconnectAsync();
        SetState(DeviceState.Offline);
    }

    private async Task RunCyclicTask(ICanApi api, CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            try
            {
                api.CyclicTask();
                // Each successful cycle sets Online again, which takes the interface out of Error
                // once the adapter answers; SetState raises nothing while the state stays the
                // same.
                SetState(DeviceState.Online);
                await Task.Delay(CyclePeriod, token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Only the first failure of a run is logged, so a failing adapter does not log
                // every 10 ms.
                if (State != DeviceState.Error)
                {
                    Logger.Warning(ex, $"Cyclic task of the CAN interface {Identity.Name} failed.");
                }

                SetState(DeviceState.Error);
                // This wait ignores the token, so a Disconnect during errors can take up to one
                // more period.
                await Task.Delay(CyclePeriod);
            }
        }
    }

    private void SetState(DeviceState state)
    {
        var oldState = State;
        State = state;
        if (oldState != state)
        {
            StateChanged?.Invoke(this, new DeviceStateChangedEventArgs(oldState, state));
        }
    }
}
