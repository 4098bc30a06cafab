/*
 * Adapts an SMI client to the port interface for a single port at index 0: it reads and writes
 * device parameters, writes output process data, and tracks the port's operational state and input
 * data. Update is the polling entry point: it reads the port status and, while the port is in
 * Operate, fetches input and output data over SMI. In Streaming mode, input data arrives instead
 * through the client's PdInValuesReceived event and is stamped through a TimeStampAlignment built
 * once the device becomes operational. IO-Link events are forwarded through EventsOccured. The SMI
 * calls here lock on the client object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.IoLink.Configuration;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Utils;
using Api = Lorsavo.Smi.SmiClientLibrary.Application;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo;

public class PortApi : PortApiBase, ISupportEvents, IHavePortConfiguration, IDisposable
{
    /// <summary>
    /// Index passed to every SMI call in this class, so each instance talks only to port 0 of its
    /// client.
    /// </summary>
    private const int InternalPortIndex = 0;

    private readonly Api.Smi _api;
    private readonly PortsConfiguration _portsConfiguration;
    /// <summary>
    /// Copy of the last output data sent; it stays null until the first successful write, so the
    /// first call always sends.
    /// </summary>
    private byte[]? _lastWrittenPdo;
    /// <summary>
    /// Latest input data, which starts as 32 zero bytes and is replaced by arrays cut to
    /// PdiByteCount, by Update in Polling mode or by ReadProcessData in Streaming mode.
    /// </summary>
    private byte[] _processData = new byte[32];
    /// <summary>
    /// Holds a ProcessDataMode value, which is Polling unless the ports configuration names another
    /// mode.
    /// </summary>
    private Enum _processDataMode = ProcessDataMode.Polling;
    /// <summary>
    /// Output data as last read back from the master in Update, cut to PdoByteCount.
    /// </summary>
    private byte[] _processDataOut = new byte[32];
    private bool _processDataValid = true;
    /// <summary>
    /// Null until SetDeviceOperational receives device info; streamed packets are dropped while it
    /// is null.
    /// </summary>
    private TimeStampAlignment? _timeStampAlignment;

    public PortApi(Api.Smi api, PortsConfiguration portsConfiguration)
    {
        Mode = Common.Devices.IoLink.Mode.IoLink;

        _api = api;
        _portsConfiguration = portsConfiguration;

        // Runs before the event handlers are attached; a configured mode other than Polling
        // already sends an SMI subscribe here.
        InitializeProcessDataMode();

        _api.IolEventReceived += Api_IolEventReceived;
        _api.PdInValuesReceived += Api_PdInValuesReceived;
    }

    /// <summary>
    /// Returning the client makes base-class locks on LockObject use the same monitor as the lock
    /// (_api) blocks in this class.
    /// </summary>
    protected override object LockObject => _api;

    public override OperationalState OperationalState { get; protected set; }

    public Enum SelectedPortConfiguration
    {
        get => _processDataMode;
        set
        {
            // Equals compares the boxed enum values, so assigning the current mode again sends no
            // subscribe request.
            if (!_processDataMode.Equals(value))
            {
                _processDataMode = value;
                SetProcessDataMode(_processDataMode);
            }
        }
    }

    public event EventHandler<EventOccuredEventArgs>? EventsOccured;

    #region IPortApi
    public void Dispose()
    {
        _api.IolEventReceived -= Api_IolEventReceived;
        _api.PdInValuesReceived -= Api_PdInValuesReceived;
    }

    /// <summary>
    /// Returns a new empty list on each call; events reach callers through EventsOccured instead.
    /// </summary>
    public IEnumerable<Event> GetEvents()
    {
        return new List<Event>();
    }

    public override ProcessData GetProcessDataIn()
    {
        return new ProcessData(_processData, _processDataValid);
    }

    public override ProcessData GetProcessDataOut()
    {
        // Cuts the stored output to PdoByteCount and always reports it as valid.
        return new ProcessData(_processDataOut.Take(PdoByteCount).ToArray(), true);
    }

    public override void SetProcessDataOut(byte[] data)
    {
        lock (_api)
        {
            try
            {
                // Equal data is not resent. A copy of the caller's array is kept.
                if (_lastWrittenPdo == null || !data.SequenceEqual(_lastWrittenPdo))
                {
                    _api.SMI_PDOut(InternalPortIndex, true, data);
                    // Stored only after SMI_PDOut returns, so a write that throws is sent again on
                    // the next call, even with equal data.
                    _lastWrittenPdo = (byte[])data.Clone();
                }
            }
            catch (Api.SmiException ex)
            {
                // SMI errors become exceptions chosen by their numeric error code; any other
                // failure is wrapped together with the method name.
                throw CommunicationErrorHandler.CreateException((int)ex.ErrorCode);
            }
            catch (Exception ex)
            {
                throw CommunicationErrorHandler.CreateExceptionForMethod("SetProcessDataOut", ex);
            }
        }
    }

    public override byte[] ReadParameter(int index, int subIndex, int size)
    {
        lock (_api)
        {
            try
            {
                // In an unchecked context, the casts keep only the low 16 and 8 bits of index and
                // subIndex, so a subIndex of 256 would be sent as 0.
                var smiOnRequestData = _api.SMI_DeviceRead(InternalPortIndex, (ushort)index, (byte)subIndex);
                return smiOnRequestData.OnRequestData;
            }
            catch (Api.SmiException ex)
            {
                throw CommunicationErrorHandler.CreateException((int)ex.ErrorCode);
            }
            catch (Exception ex)
            {
                throw CommunicationErrorHandler.CreateExceptionForMethod("ReadParameter", ex);
            }
        }
    }

    public override void WriteParameter(int index, int subIndex, byte[] value)
    {
        lock (_api)
        {
            try
            {
                _api.SMI_DeviceWrite(InternalPortIndex, (ushort)index, (byte)subIndex, value);
            }
            catch (Api.SmiException ex)
            {
                throw CommunicationErrorHandler.CreateException((int)ex.ErrorCode);
            }
            catch (Exception ex)
            {
                throw CommunicationErrorHandler.CreateExceptionForMethod("WriteParameter", ex);
            }
        }
    }

    /// <summary>
    /// Declared with new, so a call made through a PortApiBase reference runs the base Update and
    /// not this one.
    /// </summary>
    public new void Update()
    {
        try
        {
            OperationalState operationalState;
            // The status is read under the lock, but the state comparison and UpdateState run
            // after the lock has been released.
            lock (_api)
            {
                var portStatus = GetPortStatus();
                operationalState = MapState(portStatus.PortStatusInfo);
            }

            if (operationalState != OperationalState)
            {
                // The property changes only when the mapped status differs, and it takes the value
                // that UpdateState returns.
                OperationalState = UpdateState(operationalState);
            }

            if (OperationalState == OperationalState.Operate)
            {
                try
                {
                    lock (_api)
                    {
                        var pdInOut = _api.SMI_PDInOut(InternalPortIndex);
                        // Output data is refreshed in both modes but input data only in Polling
                        // mode, because in Streaming mode the event handler fills it.
                        _processDataOut = pdInOut.OutputProcessData.Take(PdoByteCount).ToArray();
                        if (_processDataMode.Equals(ProcessDataMode.Polling))
                        {
                            _processData = pdInOut.InputProcessData.Take(PdiByteCount).ToArray();
                            // The port qualifier bit in the PQI byte decides validity; when the
                            // bit is clear, the data is still stored but marked invalid.
                            _processDataValid = (pdInOut.Pqi & Api.SmiPdInOut.PortQualifier) != 0;
                        }
                    }

                    if (_processDataMode.Equals(ProcessDataMode.Polling))
                    {
                        // Runs after the lock is released, using the values that were just stored.
                        UpdateProcessData(_processData, _processDataValid);
                    }
                }
                catch (Api.SmiException ex)
                {
                    // Suppress port level errors in Operate state
                    if (ex.ErrorCode != 16389
                       && ex.ErrorCode != 4096)
                    {
                        // Any other SMI error propagates to the outer handler, which translates it
                        // by its error code.
                        throw;
                    }
                }
            }
        }
        catch (Api.SmiException ex)
        {
            throw CommunicationErrorHandler.CreateException((int)ex.ErrorCode);
        }
        catch (Exception ex)
        {
            throw CommunicationErrorHandler.CreateExceptionForMethod("Update", ex);
        }
    }

    protected override void SetDeviceOperational(DeviceInfo? deviceInfo)
    {
        if (deviceInfo == null)
        {
            return;
        }

        // Built from the master cycle time; a null deviceInfo leaves any earlier alignment in
        // place.
        _timeStampAlignment = new TimeStampAlignment(deviceInfo.MasterCycleTime, new StopwatchWrapper());
    }
    #endregion

    private Api.SmiPortStatus GetPortStatus()
    {
        try
        {
            return _api.SMI_PortStatus(InternalPortIndex);
        }
        catch (Exception)
        {
            // Retries once after 500 ms; because Update calls this inside lock (_api), the wait
            // holds up other SMI callers, and a second failure propagates.
            Logger.Debug("Failed to get port status. Performing one retry.");
            Thread.Sleep(500);
            return _api.SMI_PortStatus(InternalPortIndex);
        }
    }

    private void InitializeProcessDataMode()
    {
        if (_portsConfiguration == null)
        {
            return;
        }

        // Configuration entries are keyed by the full name of the runtime type, so a subclass
        // looks up its own key.
        var type = GetType().FullName;
        // Mode names are matched case-sensitively; a missing key or an unknown name leaves Polling
        // in place.
        if (type != null && _portsConfiguration.Modes.TryGetValue(type, out string processDataModeString) && Enum.TryParse(processDataModeString, false, out ProcessDataMode processDataMode))
        {
            SelectedPortConfiguration = processDataMode;
        }
    }

    private void SetProcessDataMode(Enum processDataMode)
    {
        var isStreaming = processDataMode.Equals(ProcessDataMode.Streaming);
        try
        {
            // The flag is true only for Streaming; the retry follows at once with no delay, and
            // its failure propagates to the caller, which may be the constructor.
            _api.SMI_Subscribe(InternalPortIndex, isStreaming, 1u);
        }
        catch (Exception)
        {
            Logger.Debug("Failed to set process data mode. Performing one retry.");
            _api.SMI_Subscribe(InternalPortIndex, isStreaming, 1u);
        }
    }

    private void Api_IolEventReceived(object? sender, Api.SmiIolEvent e)
    {
        // Unknown enum values in the SMI event make the Map methods throw
        // ArgumentOutOfRangeException inside this handler; the event is stamped with DateTime.Now
        // at the moment of receipt.
        EventsOccured?.Invoke(this, new EventOccuredEventArgs(MapEvent(e)));
    }

    private void Api_PdInValuesReceived(object? sender, Api.SmiPdIn e)
    {
        // Packets are ignored in Polling mode and before SetDeviceOperational has created the
        // alignment.
        if (!_processDataMode.Equals(ProcessDataMode.Streaming) || _timeStampAlignment == null)
        {
            return;
        }

        ReadProcessData(e);

        // The timestamp comes from the alignment, fed with the local receive time rather than a
        // time taken from the packet.
        UpdateProcessData(_processData, _processDataValid, _timeStampAlignment.UpdateTimeStamp(DateTime.Now));
    }

    private void ReadProcessData(Api.SmiPdIn e)
    {
        // Same cut and qualifier test that Update uses in Polling mode, so both modes store data
        // in the same shape.
        _processData = e.InputProcessData.Take(PdiByteCount).ToArray();
        _processDataValid = (e.Pqi & Api.SmiPdInOut.PortQualifier) != 0;
    }

    private Event MapEvent(Api.SmiIolEvent smiEvent)
    {
        return new Event(MapMode(smiEvent.IolEventMode()), MapInstance(smiEvent.IolEventInstance()), MapType(smiEvent.IolEventType()), smiEvent.EventCode, DateTime.Now);
    }

    private EventType MapType(Api.SmiIolEvent.EvType iolEventType)
    {
        switch (iolEventType)
        {
            case Api.SmiIolEvent.EvType.Reserved:
                return EventType.Reserved;
            case Api.SmiIolEvent.EvType.Notification:
                return EventType.Notification;
            case Api.SmiIolEvent.EvType.Warning:
                return EventType.Warning;
            case Api.SmiIolEvent.EvType.Error:
                return EventType.Error;
            default:
                throw new ArgumentOutOfRangeException(nameof(iolEventType), iolEventType, null);
        }
    }

    private EventInstance MapInstance(Api.SmiIolEvent.EvInstance iolEventInstance)
    {
        // All three reserved instances map to Unknown, so the result only separates Unknown from
        // Application.
        switch (iolEventInstance)
        {
            case Api.SmiIolEvent.EvInstance.Unknown:
                return EventInstance.Unknown;
            case Api.SmiIolEvent.EvInstance.Reserved0:
            case Api.SmiIolEvent.EvInstance.Reserved1:
            case Api.SmiIolEvent.EvInstance.Reserved2:
                return EventInstance.Unknown;
            case Api.SmiIolEvent.EvInstance.Application:
                return EventInstance.Application;
            default:
                throw new ArgumentOutOfRangeException(nameof(iolEventInstance), iolEventInstance, null);
        }
    }

    private EventMode MapMode(Api.SmiIolEvent.EvMode iolEventMode)
    {
        switch (iolEventMode)
        {
            case Api.SmiIolEvent.EvMode.Reserved:
                return EventMode.Reserved;
            case Api.SmiIolEvent.EvMode.SingleShot:
                return EventMode.SingleShot;
            case Api.SmiIolEvent.EvMode.Disappears:
                return EventMode.Disappears;
            case Api.SmiIolEvent.EvMode.Appears:
                return EventMode.Appears;
            default:
                throw new ArgumentOutOfRangeException(nameof(iolEventMode), iolEventMode, null);
        }
    }

    private OperationalState MapState(Api.SmiPortStatus.StatusInfo portStatus)
    {
        // Only Operate maps to Operate; every other listed status, Preoperate included, counts as
        // NoDevice, and an unlisted value throws.
        switch (portStatus)
        {
            case Api.SmiPortStatus.StatusInfo.NoDevice:
                return OperationalState.NoDevice;
            case Api.SmiPortStatus.StatusInfo.Deactivated:
                return OperationalState.NoDevice;
            case Api.SmiPortStatus.StatusInfo.PortDiag:
                return OperationalState.NoDevice;
            case Api.SmiPortStatus.StatusInfo.Preoperate:
                return OperationalState.NoDevice;
            case Api.SmiPortStatus.StatusInfo.Operate:
                return OperationalState.Operate;
            case Api.SmiPortStatus.StatusInfo.DiCq:
                return OperationalState.NoDevice;
            case Api.SmiPortStatus.StatusInfo.DoCq:
                return OperationalState.NoDevice;
            case Api.SmiPortStatus.StatusInfo.PortPowerOff:
                return OperationalState.NoDevice;
            case Api.SmiPortStatus.StatusInfo.NotAvailable:
                return OperationalState.NoDevice;
            default:
                throw new ArgumentOutOfRangeException(nameof(portStatus), portStatus, null);
        }
    }
}
