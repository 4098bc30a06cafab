/*
 * Owns the lifetime of one master. Connect turns the connection's result into a master API, reads
 * its info, builds and initializes one port per port API, starts a background loop that calls the
 * API's cyclic task, and then goes Online. Disconnect stops that loop, deinitializes the ports,
 * closes the connection and goes Offline. SetState raises both the typed StateChanged and the
 * IConnectable one on each real change. Ports and SubDevices expose the same list, which is
 * replaced on each Connect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// A master reached through its connection: connecting takes the plugin's master API, makes a
    /// port for each port API and runs the API's cyclic task until disconnected. As a connectable
    /// device (the firmware update takes a master as one) its states are the device states of the
    /// same names.
    /// </summary>
    public class IoLinkMaster : IIoLinkMaster, IConnectable
    {
        private static readonly ILogger Logger = Logger<IoLinkMaster>.Create();
        private static readonly TimeSpan CyclePeriod = TimeSpan.FromMilliseconds(100);

        private readonly IDeviceConnection _connection;
        private readonly IIoLinkPortFactory _portFactory;

        /// <summary>
        /// Starts empty so that Ports, SubDevices and Disconnect work before any Connect.
        /// </summary>
        private List<IIoLinkPort> _ports = new List<IIoLinkPort>();
        private CancellationTokenSource _cyclicTaskCts;
        private Task _cyclicTask;
        private EventHandler<DeviceStateChangedEventArgs> _deviceStateChanged;

        public IoLinkMaster(IDeviceConnection connection, IIoLinkPortFactory portFactory)
        {
            _connection = connection;
            _portFactory = portFactory;
        }

        public event EventHandler<IoLinkMasterStateChangedEventArgs> StateChanged;

        /// <summary>
        /// Kept in a separate delegate so that subscribers through IConnectable receive
        /// DeviceStateChangedEventArgs rather than the master's own args.
        /// </summary>
        event EventHandler<DeviceStateChangedEventArgs> IConnectable.StateChanged
        {
            add => _deviceStateChanged += value;
            remove => _deviceStateChanged -= value;
        }

        public IIdentity Identity { get; private set; }
        public IEnumerable<IDevice> SubDevices => _ports;
        public IMasterInfo MasterInfo { get; private set; }
        public IEnumerable<Interfaces.IApiExtension> Extensions { get; private set; } = Enumerable.Empty<Interfaces.IApiExtension>();
        public IDeviceConnectionParameters ConnectionParameters => _connection.ConnectionParameters;
        public IEnumerable<IIoLinkPort> Ports => _ports;
        public string PluginName { get; private set; }
        public IoLinkMasterState State { get; private set; }
        /// <summary>
        /// The cast maps by numeric value, so IoLinkMasterState and DeviceState must keep matching
        /// values for each state.
        /// </summary>
        DeviceState IConnectable.State => (DeviceState)State;
        public bool Connected => State == IoLinkMasterState.Online;

        public async Task Connect()
        {
            try
            {
                // The cast throws if the connection hands back anything other than an
                // IIoLinkMasterApi. Like any failure below it, that sets Error and is rethrown.
                var api = (IIoLinkMasterApi)await _connection.ConnectAsync();
                MasterInfo = api.MasterInfo;
                Extensions = (api as IIoLinkApiExtensions)?.Extensions ?? Enumerable.Empty<Interfaces.IApiExtension>();
                Identity = new IoLinkMasterIdentity(MasterInfo);
                PluginName = api.PluginUniqueName;
                _ports = api.PortApis.Select(portApi => _portFactory.Create(this, portApi)).ToList();
                // Every port is created before any port is initialized.
                _ports.ForEach(port => port.Initialize());

                _cyclicTaskCts = new CancellationTokenSource();
                // RunCyclicTask runs synchronously up to its first await, so the first CyclicTask
                // call happens on this thread before Connect continues. The task is kept so that
                // Disconnect can wait for the loop to end.
                _cyclicTask = RunCyclicTask(api, _cyclicTaskCts.Token);
                SetState(IoLinkMasterState.Online);
            }
            catch
            {
                SetState(IoLinkMasterState.Error);
                throw;
            }
        }

        public async Task Disconnect()
        {
            // Cancelling first lets the loop leave its delay. Awaiting the loop then cannot throw,
            // since it catches its own exceptions, and ensures no CyclicTask call overlaps the
            // port deinitialization.
            _cyclicTaskCts?.Cancel();
            if (_cyclicTask != null)
            {
                await _cyclicTask;
            }

            _ports.ForEach(port => port.DeInitialize());
            await _connection.DisconnectAsync();
            SetState(IoLinkMasterState.Offline);
        }

        private static async Task RunCyclicTask(IIoLinkMasterApi api, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    api.CyclicTask();
                    // The pause starts after each CyclicTask call returns, so one cycle lasts 100
                    // ms plus the call's own time.
                    await Task.Delay(CyclePeriod, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    // A failed cycle is logged and the loop goes on; only cancellation ends it.
                    Logger.Warning(ex, "Cyclic task of the master failed.");
                }
            }
        }

        private void SetState(IoLinkMasterState state)
        {
            var oldState = State;
            State = state;
            // Setting the same state again raises no event.
            if (oldState != state)
            {
                StateChanged?.Invoke(this, new IoLinkMasterStateChangedEventArgs(oldState, state));
                _deviceStateChanged?.Invoke(this, new DeviceStateChangedEventArgs((DeviceState)oldState, (DeviceState)state));
            }
        }
    }
}
