using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Common.Interfaces;
using global::Ralrarex.Common.IoLink.JsonIntegration;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters.Scheduling;
using Ralrarex.Common.IoLink.JsonIntegration.NSwagGenerated.Generated;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Nito.AsyncEx;

namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

/// <summary>
///     Represents the base functionality for the masters of the MTPL1 technology platform.
/// </summary>
public abstract class JsonMasterApiBase : IIoLinkMasterApi, ISupportJsonPortApi, IIoLinkApiExtensions
{
    /// <summary>
    ///     Maximum Process Data Out read per polling cycle.
    /// </summary>
    public const int MaxPdoToReadCount = 2;

    /// <summary>
    ///     Logger.
    /// </summary>
    private static readonly ILogger Logger = Common.Logging.Logger<JsonMasterApiBase>.Create();

    /// <summary>
    /// Port modes are fetched again at most once per 60 seconds, measured from the last completed
    /// fetch.
    /// </summary>
    private const uint CyclicPortModeUpdateTimeSec = 60;

    /// <summary>
    /// Ports whose process data should be read. Running ports are queued by the state check and the
    /// whole queue is emptied on each cycle.
    /// </summary>
    private readonly Queue<int> _pdisToRead = new();
    /// <summary>
    /// Ports whose output data should be read back. At most MaxPdoToReadCount are taken per cycle,
    /// so with 5 queued it takes 3 cycles to empty.
    /// </summary>
    private readonly Queue<int> _pdosToRead = new();
    private readonly IIoLinkMasterPlugin _ioLinkMasterPlugin;
    private readonly PollingCoordinator _pollingCoordinator = new();
    private readonly IJsonIoLinkEventFilter _jsonIoLinkEventFilter;
    private readonly IPortStateCheckScheduler _portStateCheckScheduler;

    // Port count has to increase when IO-Link Master has more ports. 
    protected const int PortCount = 8;

    /// <summary>
    /// Subclasses fill this list and _deviceImages, and the lookups below expect an image for every
    /// port that reports data.
    /// </summary>
    protected readonly List<JsonPortApi> _ports = [];
    protected readonly IJsonIoLinkApi _api;
    protected readonly Dictionary<int, DeviceImage> _deviceImages = [];
    private readonly List<IApiExtension> _extensions = [];

    private DateTime _lastPortModeUpdateTime = DateTime.MinValue;

    /// <summary>
    ///     Creates a new instance of <see cref="JsonMasterApiBase" />.
    /// </summary>
    protected JsonMasterApiBase(IIoLinkMasterPlugin plugin, IJsonIoLinkApi api, IAuthenticationBehavior authenticationBehavior, IJsonIoLinkEventFilter jsonIoLinkEventFilter, IPortStateCheckScheduler? portStateCheckScheduler = null)
    {
        _api = api ?? throw new ArgumentNullException(nameof(api));
        AuthenticationBehavior = authenticationBehavior;
        _portStateCheckScheduler = portStateCheckScheduler ?? new PortStateCheckScheduler();
        _ioLinkMasterPlugin = plugin;
        _jsonIoLinkEventFilter = jsonIoLinkEventFilter;
        _extensions.Add(authenticationBehavior);
    }

    /// <summary>
    ///     Gets the plugin's unique name.
    /// </summary>
    public string PluginUniqueName => _ioLinkMasterPlugin.PluginUniqueName;

    /// <summary>
    ///     Gets the master information.
    /// </summary>
    public IMasterInfo MasterInfo { get; protected set; } = null!;

    /// <summary>
    ///     Gets the port APIs of the IO-Link master.
    /// </summary>
    public IEnumerable<IPortApi> PortApis => _ports;

    /// <summary>
    ///     Gets and sets the samples per second.
    /// </summary>
    public int SamplePerSecond { get; set; }

    /// <summary>
    ///     Gets the connection info.
    /// </summary>
    public ConnectionInfo ConnectionInfo { get; protected set; }

    /// <summary>
    /// Gets the authentication behavior for the master
    /// </summary>
    public IAuthenticationBehavior AuthenticationBehavior { get; }

    /// <summary>
    /// Gets the extensions
    /// </summary>
    public IEnumerable<IApiExtension> Extensions => _extensions;

    /// <summary>
    ///     Reads current process data and status information (device states, events and port modes)
    ///     from the IO-Link master.
    /// </summary>
    public void CyclicTask()
    {
        // Runs the async update on its own context and blocks until it finishes, so this call is
        // synchronous.
        AsyncContext.Run(UpdateStateAndProcessData);
    }

    /// <summary>
    ///     Gets process data in values.
    /// </summary>
    /// <param name="portIndex">Port nr. in the range of [1..n]. 0 is reserved for the whole IO-Link master.</param>
    public (byte[] Value, bool IsValid) GetProcessDataIn(int portIndex)
    {
        // Unlike the other getters there is no key check here, so a port without an image throws
        // KeyNotFoundException.
        return (_deviceImages[portIndex].ProcessDataIn,  _deviceImages[portIndex].ProcessDataInValid);
    }

    /// <summary>
    ///     Gets process data out values.
    /// </summary>
    /// <param name="portIndex">Port nr. in the range of [1..n]. 0 is reserved for the whole IO-Link master.</param>
    public byte[] GetProcessDataOut(int portIndex)
    {
        if (!_deviceImages.ContainsKey(portIndex))
        {
            // An unknown port returns a new 32-byte array of zeros and never a shared image.
            return new DeviceImage().ProcessDataOut;
        }

        return _deviceImages[portIndex].ProcessDataOut;
    }

    /// <summary>
    ///     Sets process data out values.
    /// </summary>
    /// <param name="portIndex">Port nr. in the range of [1..n]. 0 is reserved for the whole IO-Link master.</param>
    /// <param name="data">Process data.</param>
    public async Task SetProcessData(int portIndex, byte[]? data)
    {
        await _api.SetProcessData(portIndex, data);

        // After a write the port is queued for read-back once, so the cached outputs can follow
        // what the master holds.
        if (!_pdosToRead.Contains(portIndex))
        {
            _pdosToRead.Enqueue(portIndex);
        }
    }

    /// <inheritdoc />
    public void EnableProcessDataPolling(int portIndex, int pollingRate)
    {
        _pollingCoordinator.Initialize(portIndex, pollingRate);
    }

    /// <summary>
    ///     Gets operational state of a port.
    /// </summary>
    /// <param name="portIndex">Port nr. in the range of [1..n]. 0 is reserved for the whole IO-Link master.</param>
    public OperationalState GetOperationalState(int portIndex)
    {
        if (!_deviceImages.ContainsKey(portIndex))
        {
            return OperationalState.Unknown;
        }

        return _deviceImages[portIndex].OperationalState;
    }

    /// <summary>
    ///     Reads the parameter of an IO-Link device.
    /// </summary>
    /// <param name="portIndex">Port nr. in the range of [1..n]. 0 is reserved for the whole IO-Link master.</param>
    /// <param name="index">Index of the parameter address.</param>
    /// <param name="subIndex">SubIndex of the parameter address.</param>
    public async Task<byte[]> ReadParameter(int portIndex, int index, int subIndex)
    {
        return await _api.GetParameter(portIndex, index, subIndex);
    }

    /// <summary>
    ///     Writes a value to a parameter of an IO-Link device.
    /// </summary>
    /// <param name="portIndex">Port nr. in the range of [1..n]. 0 is reserved for the whole IO-Link master.</param>
    /// <param name="index">Index of the parameter address.</param>
    /// <param name="subIndex">SubIndex of the parameter address.</param>
    /// <param name="value">Value to write.</param>
    public async Task WriteParameter(int portIndex, int index, int subIndex, byte[] value)
    {
        await _api.SetParameter(portIndex, index, subIndex, value);
    }

    /// <summary>
    ///     Gets all events of a port.
    /// </summary>
    /// <param name="portIndex">Port nr. in the range of [1..n]. 0 is reserved for the whole IO-Link master.</param>
    public IEnumerable<Event> GetEvents(int portIndex)
    {
        // An unknown port throws KeyNotFoundException. Only the latest event is kept, so the
        // result holds zero or one item.
        if (_deviceImages[portIndex].Event == null)
        {
            return [];
        }

        IEnumerable<Event> events = new List<Event> { _deviceImages[portIndex].Event! };
        return events;
    }

    public Task SetPortModeConfiguration(int portNr, PortModeConfiguration portModeConfiguration)
    {
        return _api.SetPortModeConfiguration(portNr, portModeConfiguration);
    }

    public Task SetPortConfiguration(int portNr, PortConfiguration portConfiguration)
    {
        return _api.SetPortConfiguration(portNr, portConfiguration);
    }

    public PortConfiguration GetPortConfiguration(int portNr)
    {
        return _api.GetPortConfiguration(portNr);
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _api.Dispose();
    }

    /// <summary>
    /// Initializes the states of the portmodes from the port count
    /// </summary>
    /// <param name="portModes">PortModes</param>
    protected async Task InitStates(PortMode[] portModes)
    {
        // Init device states
        var deviceStates = await _api.GetDeviceStates(CreatePortArray(portModes.Length));
        // The scheduler is set up before the loop because every reported port is registered with
        // it through UpdatePort.
        _portStateCheckScheduler.Initialize(portModes);

        foreach (var deviceState in deviceStates)
        {
            _portStateCheckScheduler.UpdatePort(deviceState.PortId);
            // Only ports already in Operate are queued, for both input and output reads, at
            // start-up.
            if (deviceState.State == PortState.Operate)
            {
                _pdisToRead.Enqueue(deviceState.PortId);
                _pdosToRead.Enqueue(deviceState.PortId);
            }
        }
    }

    /// <summary>
    /// Initializes the ports on the masterinfo
    /// </summary>
    /// <returns>A list of the portmode of all devices</returns>
    protected async Task<PortMode[]> InitPorts() =>
        await _api.GetPortModes(CreatePortArray(PortCount));

    /// <summary>
    /// Checks if the current masterinfo has the correct vendorId
    /// </summary>
    /// <param name="vendorId">Expected vendor ID</param>
    /// <exception cref="Exception"></exception>
    protected async Task CheckMasterVendorId(int vendorId)
    {
        // A mismatch is logged and then thrown, so the caller learns it is talking to a different
        // device.
        var deviceVendorId = await _api.GetMasterVendorId();
        if (vendorId == deviceVendorId)
        {
            return;
        }

        var errorMessage =
            $"The expected vendor ID '{vendorId}' differs from the vendor ID '{deviceVendorId}' returned by the responding device";
        Logger.Warning(errorMessage);
        throw new Exception(errorMessage);
    }

    /// <summary>
    /// Cyclic state update task to retrieve all internal states from the corresponding master
    /// </summary>
    private async Task UpdateStateAndProcessData()
    {
        // Inputs and outputs are read first, then states; ports that the state check queues now
        // are read on the next cycle.
        await CheckPdis();
        await CheckPdos();
        await CheckDeviceStates();
        await CheckEvents();
        await CheckPortModes();
    }

    private async Task CheckEvents()
    {
        // Only one port's events are fetched per cycle, in the order the scheduler picks.
        var eventPortToCheck = _portStateCheckScheduler.GetNextEventCheckPort();
        var events = await _api.GetEvents(eventPortToCheck);
        // A single filter with one timestamp mark is shared by every port, so events are compared
        // against the newest time seen on any port.
        var newEvents = _jsonIoLinkEventFilter.GetNewEvents(events);
        foreach (var @event in newEvents)
        {
            ProcessEvent(eventPortToCheck, @event);
        }
    }

    private async Task CheckPortModes()
    {
        if (DateTime.Now.Subtract(_lastPortModeUpdateTime).TotalSeconds <
            CyclicPortModeUpdateTimeSec)
        {
            return;
        }

        var portModes = await _api.GetPortModes(CreatePortArray(PortCount));

        // Port numbers start at 1 while the array starts at 0, so port i reads portModes[i - 1].
        for (var i = 1; i <= portModes.Length; i++)
        {
            if (PortApis.FirstOrDefault(c => c.PortIndex == i) is ICanConfigurePortMode port)
            {
                port.UpdatePortMode(portModes[i - 1]);
            }
        }

        // The time is stamped only after a successful fetch, so a failed fetch is retried on the
        // next cycle.
        _lastPortModeUpdateTime = DateTime.Now;
    }

    private async Task CheckDeviceStates()
    {
        var deviceStates = await _api.GetDeviceStates(CreatePortArray(PortCount));

        ProcessDeviceStates(deviceStates);
    }

    private async Task CheckPdis()
    {
        var pdisToCheck = GetPdiToCheck();
        var processDatas = await Task.WhenAll(pdisToCheck.Select(i => _api.GetProcessData(i)).ToList());
        ProcessPdi(processDatas);
    }

    private async Task CheckPdos()
    {
        var pdosToCheck = GetPdoToCheck();
        var processDataOuts = await Task.WhenAll(pdosToCheck.Select(i => _api.GetProcessDataOut(i)).ToList());
        ProcessPdo(processDataOuts);
    }

    private IEnumerable<int> GetPdoToCheck()
    {
        var pdoToCheck = new List<int>();
        // The loop always runs MaxPdoToReadCount times and skips once the queue is empty, so fewer
        // ports may be read.
        for (var i = MaxPdoToReadCount; i > 0; i--)
        {
            if (_pdosToRead.Count <= 0)
            {
                continue;
            }

            pdoToCheck.Add(_pdosToRead.Dequeue());
        }

        return pdoToCheck;
    }

    private IEnumerable<int> GetPdiToCheck()
    {
        var pdiToCheck = new List<int>();
        // The clock is sampled once, so every port is tested against the same moment.
        var pollingStorage = _pollingCoordinator.GetIndicesToPoll(DateTime.Now.Ticks).ToArray();
        // The queue is emptied completely. Ports that are not due are dropped and come back only
        // when the state check queues them again.
        while (_pdisToRead.Count > 0)
        {
            var pdi = _pdisToRead.Dequeue();
            if (pollingStorage.Contains(pdi))
            {
                pdiToCheck.Add(pdi);
            }
        }

        return pdiToCheck;
    }

    private void ProcessPdi(IEnumerable<ProcessData?> processData)
    {
        try
        {
            foreach (var data in processData)
            {
                // If the read fails, the valid flag is cleared but the previous input bytes are
                // kept.
                if (data.ReturnCode == 0)
                {
                    _deviceImages[data.PortId].ProcessDataInValid = true;
                    _deviceImages[data.PortId].ProcessDataIn = data.Data;
                }
                else
                {
                    _deviceImages[data.PortId].ProcessDataInValid = false;
                }

                // The port is told on every read, not just when the data changes.
                var portApi = _ports.FirstOrDefault(p => p.PortIndex == data.PortId);
                portApi?.UpdateProcessData(_deviceImages[data.PortId].ProcessDataIn, _deviceImages[data.PortId].ProcessDataInValid);
            }
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error reading process data");
        }
    }

    private void ProcessDeviceStates(IEnumerable<DeviceState> deviceStates)
    {
        try
        {
            // Errors are caught around the whole loop, so one failure skips the ports that come
            // after it in this batch.
            foreach (var state in deviceStates)
            {
                if (state.ReturnCode == 0)
                {
                    var operationalState = ConvertToState(state.State);
                    // The port's UpdateState result is stored, not the raw converted state, so the
                    // port has the final say on what is recorded.
                    if (_deviceImages[state.PortId].OperationalState != operationalState)
                    {
                        var port = _ports.FirstOrDefault(p => p.PortIndex == state.PortId)!;
                        _deviceImages[state.PortId].OperationalState = port.UpdateState(operationalState);
                    }

                    if (operationalState == OperationalState.Running)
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
                    // Only states with ReturnCode 0 reach this point, so a failed read does not
                    // register the port with the scheduler.
                    _portStateCheckScheduler.UpdatePort(state.PortId);
                }
            }
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error reading device states");
        }
    }

    private void ProcessEvent(int eventPortToCheck, IoLinkEvent @event)
    {
        if (@event == null)
            return;

        var ralrarexEvent = MapEvent(@event);

        // An event that matches the stored one in code, mode, type and instance is not raised
        // again.
        var eventIsDifferent = EventsAreDifferent(ralrarexEvent, _deviceImages[eventPortToCheck].Event);
        if (!eventIsDifferent)
            return;

        _deviceImages[eventPortToCheck].Event = ralrarexEvent;

        var portApi = _ports.FirstOrDefault(p => p.PortIndex == eventPortToCheck);
        portApi?.EventOccured(_deviceImages[eventPortToCheck].Event!);
    }

    private void ProcessPdo(IEnumerable<ProcessData?> pdo)
    {
        try
        {
            foreach (var ioLinkPdo in pdo)
            {
                if (ioLinkPdo?.ReturnCode == 0)
                {
                    _deviceImages[ioLinkPdo.PortId].ProcessDataOut = ioLinkPdo.Data;
                }
            }
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error reading process data");
        }
    }

    private static int[] CreatePortArray(int maxPort)
    {
        var ports = new List<int>();

        for (var i = 1; i <= maxPort; i++)
        {
            ports.Add(i);
        }

        return ports.ToArray();
    }

    /// <summary>
    /// If either event is null they count as different, so the first event on a port is always
    /// raised.
    /// </summary>
    private static bool EventsAreDifferent(Event? eventFirst, Event? eventSecond)
    {
        if (eventFirst == null || eventSecond == null)
            return true;

        if (eventFirst.Code != eventSecond.Code || eventFirst.Mode != eventSecond.Mode || eventFirst.Type != eventSecond.Type ||
            eventFirst.Instance != eventSecond.Instance)
            return true;

        return false;
    }

    private static OperationalState ConvertToState(PortState state)
    {
        return state switch
        {
            PortState.Unknown => OperationalState.Unknown,
            PortState.Undefined => OperationalState.Unknown,
            PortState.Operate => OperationalState.Running,
            _ => OperationalState.NotRunning,
        };
    }

    private static Event MapEvent(IoLinkEvent @event)
    {
        var mode = MapMode(@event.Mode);
        var type = MapType(@event.Type);
        var instance = (EventInstance)@event.Instance;

        // The timestamp is the local time of mapping, not the time sent by the master.
        return new Event(mode, instance, type, @event.Code, DateTime.Now);
    }

    private static EventMode MapMode(byte mode)
    {
        return mode switch
        {
            0 => EventMode.SingleShot,
            1 => EventMode.Appears,
            2 => EventMode.Disappears,
            _ => throw new ArgumentException(nameof(mode)),
        };
    }

    private static EventType MapType(byte type)
    {
        return (EventSeverity)type switch
        {
            EventSeverity.ERROR => EventType.Error,
            EventSeverity.WARNING => EventType.Warning,
            EventSeverity.NOTICE => EventType.Notification,
            _ => throw new ArgumentException(nameof(type))
        };
    }
}
