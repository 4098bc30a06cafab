/*
 * Keeps a per-port cache of process data, operational state and the latest event for an IO-Link
 * master and refreshes it in batched requests. Initialize reads the master info and port modes,
 * creates a PortApi and a DeviceImage for each counted port, and queues data reads for ports
 * already in Operate. Each CyclicTask call sends one combined request: due input ports, up to two
 * queued output ports, as many state checks as the remaining budget of 12 allows, and one event
 * port. The results are then folded back into the images and passed to the matching PortApi.
 * Writes go straight to the device and queue that port for an output read-back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol;
using Ralrarex.Plugins.IoLinkMasters.Zennetra.Scheduling;
using DeviceState = Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol.DeviceState;
using ProcessData = Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol.ProcessData;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    public class MasterApi : IIoLinkMasterApi
    {
        /// <summary>
        /// Upper limit of output reads per cycle; these reads also count against the shared request
        /// budget.
        /// </summary>
        public const int MaxPdoToReadCount = 2;
        /// <summary>
        /// Number of ports queried for modes before the real port count is estimated.
        /// </summary>
        private const int MaxPortCount = 8;
        private static readonly ILogger Logger = Logger<MasterApi>.Create();
        private readonly IIoTIoLinkApi _api;
        private readonly IPortStateCheckScheduler _portStateCheckScheduler;
        /// <summary>
        /// Keyed by 1-based port index; only ports created in Initialize have an entry, and
        /// GetProcessDataIn and GetEvents index it directly.
        /// </summary>
        private readonly Dictionary<int, DeviceImage> _deviceImages = new Dictionary<int, DeviceImage>();
        /// <summary>
        /// Ports whose input data should be read. The queue is drained each cycle and refilled by
        /// ProcessDeviceStates while a port stays in Operate.
        /// </summary>
        private readonly Queue<int> _pdisToRead = new Queue<int>();
        /// <summary>
        /// Ports whose output data should be read back, fed by SetProcessData and by ports seen in
        /// Operate.
        /// </summary>
        private readonly Queue<int> _pdosToRead = new Queue<int>();
        /// <summary>
        /// Decides which ports' inputs are due, based on the rates passed to
        /// EnableProcessDataPolling.
        /// </summary>
        private readonly PollingCoordinator _pollingCoordinator = new PollingCoordinator();
        private readonly List<PortApi> _ports = new List<PortApi>();

        public MasterApi(IIoTIoLinkApi api, IPortStateCheckScheduler? portStateCheckScheduler = null)
        {
            _api = api ?? throw new ArgumentNullException(nameof(api));
            _portStateCheckScheduler = portStateCheckScheduler ?? new PortStateCheckScheduler();
        }

        public int SamplePerSecond { get; set; }

        public string PluginUniqueName => Plugin.StaticPluginUniqueName;
        public IMasterInfo MasterInfo { get; private set; }
        public IEnumerable<IPortApi> PortApis => _ports;
        public ConnectionInfo ConnectionInfo { get; private set; }

        public void CyclicTask()
        {
            UpdateStateAndProcessData();
        }
        
        public void Initialize(string ip)
        {
            if (ip == null)
            {
                throw new ArgumentNullException(nameof(ip));
            }

            ConnectionInfo = new ConnectionInfo(ConnectionType.Ethernet, ip);
            MasterInfo = _api.GetMasterInfo();
            var portModes = InitPorts();
            InitStates(portModes);
            SamplePerSecond = 5;
            var portCount = EstimatePortCount(portModes);
            // Ports are numbered from 1, so portModes[i - 1] holds the mode for port i.
            for (var i = 1; i <= portCount; i++)
            {
                var api = new PortApi(this, i, portModes[i - 1]);
                _ports.Add(api);
                _deviceImages.Add(i, new DeviceImage());
            }
        }
        
        public void Dispose()
        {
        }
        
        public (byte[] pdi, bool valid) GetProcessDataIn(int portIndex)
        {
            return (_deviceImages[portIndex].ProcessDataIn, _deviceImages[portIndex].ProcessDataInValid);
        }

        public byte[] GetProcessDataOut(int portIndex)
        {
            // An unknown port gets a fresh buffer of 32 zero bytes instead of a lookup failure.
            if (!_deviceImages.ContainsKey(portIndex))
            {
                return new DeviceImage().ProcessDataOut;
            }
            return _deviceImages[portIndex].ProcessDataOut;
        }

        public void SetProcessData(int portIndex, byte[] data)
        {
            // The write is sent at once, and the queued read-back later refreshes the cached
            // output. The Contains check keeps each port in the queue at most once.
            _api.SetProcessData(portIndex, data);

            if (!_pdosToRead.Contains(portIndex))
            {
                _pdosToRead.Enqueue(portIndex);
            }
        }

        public void EnableProcessDataPolling(int portIndex, int pollingRate)
        {
            _pollingCoordinator.Initialize(portIndex, pollingRate);
        }

        public OperationalState GetOperationalState(int portIndex)
        {
            if (!_deviceImages.ContainsKey(portIndex))
            {
                return OperationalState.Inactive;
            }
            return _deviceImages[portIndex].OperationalState;
        }

        public byte[]? ReadParameter(int portIndex, int index, int subIndex)
        {
            return _api.GetParameter(portIndex, index, subIndex);
        }

        /// <summary>
        /// Returns true whenever SetParameter returns; failures surface only as exceptions from
        /// that call.
        /// </summary>
        public bool WriteParameter(int portIndex, int index, int subIndex, byte[] value)
        {
            _api.SetParameter(portIndex, index, subIndex, value);
            return true;
        }

        public IEnumerable<Event> GetEvents(int portIndex)
        {
            // At most one event per port: the latest distinct event stays cached and is returned
            // on every call until a different one replaces it.
            if (_deviceImages[portIndex].Event != null)
            {
                return new List<Event> {_deviceImages[portIndex].Event};
            }

            return Enumerable.Empty<Event>();
        }
        
        private void InitStates(PortMode[] portModes)
        {
            // Reads states for ports 1 to the number of modes and records each reported port with
            // the scheduler. Only ports in Operate seed the queues, so the first cycle reads data
            // just for them.
            var states = _api.GetDeviceStates(CreatePortArray(portModes.Length));
            _portStateCheckScheduler.Initialize(portModes);
            
            foreach (var state in states)
            {
                _portStateCheckScheduler.UpdatePort(state.PortId);
                if (state.State == PortState.Operate)
                {
                    _pdisToRead.Enqueue(state.PortId);
                    _pdosToRead.Enqueue(state.PortId);
                }
            }
        }

        private PortMode[] InitPorts()
        {
            return _api.GetPortModes(CreatePortArray(MaxPortCount));
        }

        /// <summary>
        /// Returns the ids 1 to maxPort; for example, 8 gives [1..8] and 0 gives an empty array.
        /// </summary>
        private int[] CreatePortArray(int maxPort)
        {
            var portIds = new List<int>();
            for (var i = 1; i <= maxPort; i++)
            {
                portIds.Add(i);
            }

            return portIds.ToArray();
        }

        private void UpdateStateAndProcessData()
        {
            // Per-cycle request budget. For example, 3 due inputs and 2 output reads leave 12 - 3
            // - 2 = 7 state checks.
            const int totalRequests = 12;

            var pdiToCheck = GetPdiToCheck();
            var pdoToCheck = GetPdoToCheck();
            var requests = totalRequests - pdoToCheck.Count - pdiToCheck.Count;
            var portsToCheck = _portStateCheckScheduler.GetPortsToCheck(requests);
            var eventPortToCheck = _portStateCheckScheduler.GetNextEventCheckPort();
            // All reads go in one call. States are applied before data, so a PortApi sees its new
            // state before the data from the same cycle.
            _api.GetDeviceStatesAndProcessData(pdiToCheck.ToArray(), pdoToCheck.ToArray(), portsToCheck, eventPortToCheck, out var deviceStates, out var processDatas, out var pdoReadResult, out var eventReadResult);
            
            ProcessDeviceStates(deviceStates);
            ProcessPdi(processDatas);
            ProcessPdo(pdoReadResult);
            ProcessEvent(eventPortToCheck, eventReadResult);
        }

        private List<int> GetPdoToCheck()
        {
            var pdoToCheck = new List<int>();
            var maxPdoToRead = MaxPdoToReadCount;
            // The loop runs exactly MaxPdoToReadCount times and takes at most that many ports; the
            // rest wait for later cycles.
            while (maxPdoToRead-- > 0)
            {
                if (_pdosToRead.Count > 0)
                {
                    pdoToCheck.Add(_pdosToRead.Dequeue());
                }
            }

            return pdoToCheck;
        }

        private List<int> GetPdiToCheck()
        {
            var pdiToCheck = new List<int>();
            var indicesToPoll = _pollingCoordinator.GetIndicesToPoll(DateTime.Now.Ticks).ToArray();
            // The whole queue is drained on every call. Due ports are read now; ports that are not
            // due leave the queue and return only when a later state check re-queues them in
            // Operate.
            while (_pdisToRead.Count > 0)
            {
                var portIndex = _pdisToRead.Dequeue();
                if (indicesToPoll.Contains(portIndex))
                {
                    pdiToCheck.Add(portIndex);
                }
            }

            return pdiToCheck;
        }

        private void ProcessPdo(ProcessData[] pdo)
        {
            try
            {
                // Only Ok results replace the cached output. Any exception, such as a port id with
                // no image, is logged and ends the rest of the batch.
                foreach (var data in pdo)
                {
                    if (data.ReturnCode == ReturnCode.Ok)
                    {
                        _deviceImages[data.PortId].ProcessDataOut = data.Data;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error reading process data");
            }
        }

        private void ProcessPdi(ProcessData[] processDatas)
        {
            try
            {
                // Ok stores the data and marks it valid. RequestedDataInvalid keeps the old bytes
                // but marks them invalid. Other codes change nothing, yet the port is still passed
                // the cached values.
                foreach (var processData in processDatas)
                {
                    if (processData.ReturnCode == ReturnCode.Ok)
                    {
                        _deviceImages[processData.PortId].ProcessDataInValid = true;
                        _deviceImages[processData.PortId].ProcessDataIn = processData.Data;
                    }
                    else if (processData.ReturnCode == ReturnCode.RequestedDataInvalid)
                    {
                        _deviceImages[processData.PortId].ProcessDataInValid = false;
                    }

                    _ports.FirstOrDefault(p => p.PortIndex == processData.PortId)?.UpdateProcessData(_deviceImages[processData.PortId].ProcessDataIn, _deviceImages[processData.PortId].ProcessDataInValid);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error reading process data");
            }
        }

        private void ProcessDeviceStates(DeviceState[] deviceStates)
        {
            try
            {
                foreach (var state in deviceStates)
                {
                    if (state.ReturnCode == ReturnCode.Ok)
                    {

                        var stateConverted = ConvertToState(state.State);
                        if (_deviceImages[state.PortId].OperationalState != stateConverted)
                        {
                            var port = _ports.FirstOrDefault(p => p.PortIndex == state.PortId);
                            // The cached state is the value returned by PortApi.UpdateState, not
                            // stateConverted itself.
                            _deviceImages[state.PortId].OperationalState = port.UpdateState(stateConverted);
                        }

                        // Operate ports are re-queued each time their state is read, which keeps
                        // input and output polling going; other states let the queues run dry.
                        if (stateConverted == OperationalState.Operate)
                        {
                            if (!_pdisToRead.Contains(state.PortId))
                            {
                                _pdisToRead.Enqueue(state.PortId);
                            }

                            if (!_pdosToRead.Contains(state.PortId))
                            {
                                _pdosToRead.Enqueue(state.PortId);
                            }
                        }

                        // Only Ok reads are recorded with the scheduler, so failed reads do not
                        // count as checked.
                        _portStateCheckScheduler.UpdatePort(state.PortId);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error reading device states");
            }
        }

        private void ProcessEvent(int eventPortToCheck, IoLinkEvent? @event)
        {
            // A null event result changes nothing. A new or different event replaces the cached
            // one and is passed once to the port.
            if (@event != null)
            {
                var eventMapped = MapEvent(@event);
                if (EventsAreDifferent(eventMapped, _deviceImages[eventPortToCheck].Event))
                {
                    _deviceImages[eventPortToCheck].Event = eventMapped;
                    var port = _ports.FirstOrDefault(p => p.PortIndex == eventPortToCheck);
                    port?.EventOccured(_deviceImages[eventPortToCheck].Event);
                }
            }
        }

        private bool EventsAreDifferent(Event? a, Event? b)
        {
            // A null on either side counts as different, so the first event on a port is always
            // stored.
            if (a == null || b == null)
            {
                return true;
            }

            return a.Code != b.Code
                   || a.Mode != b.Mode
                   || a.Type != b.Type
                   || a.Instance != b.Instance;
        }

        private OperationalState ConvertToState(PortState state)
        {
            // Startup and Preoperate both map to Inactive, Operate maps to Operate, and every
            // other PortState maps to Fault.
            if (state == PortState.Startup)
            {
                return OperationalState.Inactive;
            }

            if (state == PortState.Preoperate)
            {
                return OperationalState.Inactive;
            }

            if (state == PortState.Operate)
            {
                return OperationalState.Operate;
            }

            return OperationalState.Fault;
        }

        private Event MapEvent(IoLinkEvent @event)
        {
            // Mode keeps the top two bits of its byte and Type the top four; for example, Mode
            // 0xC0 becomes 3 and Type 0x30 becomes 3. Instance and Code pass through unchanged,
            // and the timestamp is the local time of mapping.
            var mode = @event.Mode >> 6;
            var type = (EventType) ((@event.Type >> 4));
            var instance = (EventInstance) @event.Instance;
            
            return new Event((EventMode) mode, instance, type, @event.Code, DateTime.Now);
        }

        private static int EstimatePortCount(PortMode[] portModes)
        {
            // Four modes give four ports, and eight modes with ports 5 to 8 all Disabled also give
            // four. Any other length gives eight.
            if (portModes.Length == 4)
            {
                return 4;
            }

            if (portModes.Length == 8)
            {
                if (portModes.Skip(4).All(p => p == PortMode.Disabled))
                {
                    return 4;
                }
            }

            return 8;
        }
    }
}
