/*
 * Models one port of an IO-Link master. It exposes the port's process data in and out as signals,
 * and holds at most one sensor object for the device the port API reports as operational.
 * Initialize hooks the port API's state events and connects at once if a device is already
 * operational. After that, operational reports create the sensor through the factory and register
 * it with the sync manager, and other reports tear it down. Each connect and disconnect is
 * recorded in SensorConnections and announced through StateChanged and the sensor events.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// One port of a master: offers the port's process data as signals and, while the port API
    /// reports an operational device, holds the sensor created for it.
    /// </summary>
    public class IoLinkPort : ModelPropertyChangedBase, IIoLinkPort
    {
        private static readonly ILogger Logger = Logger<IoLinkPort>.Create();

        private readonly IIoLinkSensorFactory _sensorFactory;
        private readonly IVariableSyncManager _syncManager;
        private readonly ProcessDataSignal _processDataInSignal;
        private readonly ProcessDataSignal _deviceProcessDataOutSignal;
        private readonly ProcessDataOutSignal _processDataOutSignal;

        public IoLinkPort(IIoLinkMaster ioLinkMaster, IPortApi portApi, IIoLinkSensorFactory sensorFactory, IVariableSyncManager syncManager)
        {
            PortApi = portApi;
            _sensorFactory = sensorFactory;
            _syncManager = syncManager;
            // The id combines the master's unique id with the port index, so equal port indexes on
            // different masters still get distinct ids; the PDI and PDO signal ids are derived
            // from it.
            var identity = new IoLinkPortIdentity(ioLinkMaster.Identity.UniqueId, portApi.PortIndex);
            Identity = identity;
            // A port API that implements ICustomPortName supplies the display name; otherwise the
            // identity's name is used.
            PortName = (portApi as ICustomPortName)?.PortName ?? identity.Name;

            // FromEventPattern attaches the handler only while something subscribes to the signal.
            // Each event becomes a sample stamped with the event's own timestamp.
            var processDataIn = Observable.FromEventPattern<ProcessDataChangedEventArgs>(h => PortApi.ProcessDataChanged += h, h => PortApi.ProcessDataChanged -= h)
                .Select(e => new Sample<ProcessData>(e.EventArgs.ProcessData, e.EventArgs.TimeStamp));
            _processDataInSignal = new ProcessDataSignal(Id + "_PDI", "PDI", this, processDataIn, null);
            _processDataOutSignal = new ProcessDataOutSignal(Id + "_PDO", "PDO", this, portApi);
            // The process data out the device holds is what the settable signal last sent it; the
            // signal sources of the connectivity add-on look it up by the id "PDO".
            var processDataOut = _processDataOutSignal.Select(s => new Sample<ProcessData>(new ProcessData(s.Value, true), s.AcquisitionTime));
            _deviceProcessDataOutSignal = new ProcessDataSignal("PDO", "PDO", this, processDataOut, null);
        }

        public event EventHandler<IoLinkPortStateChangedEventArgs> StateChanged;
        public event EventHandler<IoLinkPortSensorChangedEventArgs> SensorConnected;
        public event EventHandler<IoLinkPortSensorChangedEventArgs> SensorDisconnected;

        public IIdentity Identity { get; }
        /// <summary>
        /// Built anew on each call: empty while no sensor is connected, otherwise exactly one
        /// element.
        /// </summary>
        public IEnumerable<IDevice> SubDevices => Sensor == null ? Array.Empty<IDevice>() : new IDevice[] { Sensor };
        public string Id => Identity.UniqueId;
        public string Name => PortName;
        public int PortNumber => PortApi.PortIndex;
        public string PortName { get; }
        public IPortApi PortApi { get; }
        public IIoLinkSensor Sensor { get; private set; }
        public Mode Mode => PortApi.Mode;
        public IoLinkPortState State { get; private set; }

        /// <summary>
        /// The sensors connected to and disconnected from the port in this run, oldest first.
        /// </summary>
        public IList<SensorConnection> SensorConnections { get; } = new List<SensorConnection>();

        public IEnumerable<ISignal> GetSignals()
        {
            return new ISignal[] { _processDataInSignal, _deviceProcessDataOutSignal, _processDataOutSignal };
        }

        /// <summary>
        /// A device already operational gets its sensor at once; later ones when the port API
        /// reports them.
        /// </summary>
        public void Initialize()
        {
            // The handler is subscribed before the state is checked, so a transition right after
            // the check still reaches PortApi_StateChanged.
            PortApi.StateChanged += PortApi_StateChanged;
            if (PortApiBase.IsOperational(PortApi.OperationalState))
            {
                // This blocks on the async connect. A factory failure here propagates out of
                // Initialize, whereas on the event path it is only logged.
                ConnectSensor().GetAwaiter().GetResult();
            }
        }

        public void DeInitialize()
        {
            PortApi.StateChanged -= PortApi_StateChanged;
            DisconnectSensor();
            _processDataInSignal.Dispose();
            _deviceProcessDataOutSignal.Dispose();
        }

        /// <summary>
        /// As an async void handler it has no caller that could observe an exception, so the catch
        /// below is the only place a failed connect is handled.
        /// </summary>
        private async void PortApi_StateChanged(object sender, StateChangedEventArgs e)
        {
            try
            {
                var operational = PortApiBase.IsOperational(e.NewState);
                // An operational report while a sensor already exists does nothing, so repeated
                // operate states never create a second sensor.
                if (operational && Sensor == null)
                {
                    await ConnectSensor();
                }
                else if (!operational)
                {
                    DisconnectSensor();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Port {PortName}: the sensor could not be connected.");
            }
        }

        private async Task ConnectSensor()
        {
            // Uses the DeviceInfo cached by PortApiBase.UpdateState when present; for other port
            // APIs, or before any operational state, it is read over the port.
            var deviceInfo = (PortApi as PortApiBase)?.DeviceInfo ?? DeviceInfoReader.Read(PortApi);
            // If the factory throws, Sensor, State and the connection history are left unchanged.
            Sensor = await _sensorFactory.CreateSensor(this, deviceInfo);
            _syncManager?.RegisterSensor(Sensor);
            SetState(IoLinkPortState.Operational);
            SensorConnections.Add(new SensorConnection(Sensor.Identity, ConnectionEvent.Connected));
            SensorConnected?.Invoke(this, new IoLinkPortSensorChangedEventArgs(Sensor.Identity));
        }

        private void DisconnectSensor()
        {
            // The local copy lets Sensor become null before deregistration, disposal and listeners
            // run, while the identity stays available for the history entry and the event.
            var sensor = Sensor;
            if (sensor == null)
            {
                return;
            }

            Sensor = null;
            _syncManager?.DeregisterSensor(sensor);
            SetState(IoLinkPortState.NotConnected);
            (sensor as IDisposable)?.Dispose();
            SensorConnections.Add(new SensorConnection(sensor.Identity, ConnectionEvent.Disconnected));
            SensorDisconnected?.Invoke(this, new IoLinkPortSensorChangedEventArgs(sensor.Identity));
        }

        private void SetState(IoLinkPortState state)
        {
            var oldState = State;
            State = state;
            // Listeners bound to Sensor refresh here, before StateChanged carries the old and new
            // state.
            NotifyOfPropertyChange(nameof(Sensor));
            StateChanged?.Invoke(this, new IoLinkPortStateChangedEventArgs(oldState, state));
        }
    }
}
