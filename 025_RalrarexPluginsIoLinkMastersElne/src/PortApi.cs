/*
 * Drives one master port through the client wrapper. TriggerUpdate is the polling step: it reads
 * the port state and, only in the operate state, caches process input for GetProcessDataIn. About
 * once a second it also refreshes the process-output copy and polls events, raising EventsOccured
 * for each one. Parameter reads and writes and process-output writes go straight to the client.
 * Their status codes pass through CheckResponseResult, and other failures are wrapped by
 * CommunicationErrorHandler.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero;

public class PortApi : PortApiBase, ISupportEvents
{
    private readonly IClientWrapper _client;
    private readonly int _masterId;
    private readonly int _portIndex;
    private bool _processDataValid;
    /// <summary>
    /// Starting at MinValue makes the first operate pass poll events and output data at once.
    /// </summary>
    private DateTime _lastEventCheck = DateTime.MinValue;
    private byte[]? _processData;
    /// <summary>
    /// Thirty-two zero bytes serve until the first successful UpdateProcessDataOut replaces the
    /// array.
    /// </summary>
    private byte[] _processDataOut = new byte[32];

    public PortApi(IClientWrapper client, int masterId, int portIndex)
    {
        Mode = Mode.IoLink;
        _client = client;
        _masterId = masterId;
        _portIndex = portIndex;
    }

    public override OperationalState OperationalState { get; protected set; }
    public event EventHandler<EventOccuredEventArgs>? EventsOccured;

    /// <summary>
    /// At most one event comes back per call. A mode, type or instance with no mapping throws
    /// ArgumentException, which the catch logs, and the method then returns an empty sequence.
    /// </summary>
    public IEnumerable<Event> GetEvents()
    {
        try
        {
            var (result, mode, type, instance, code) = _client.GetEvents(_masterId, _portIndex);

            switch (result)
            {
                case 0:
                    return new List<Event> { MapEvent(mode, type, instance, code) };
                // This code and any other unmatched result give an empty sequence without logging.
                case -8:
                    return Enumerable.Empty<Event>();
            }
        }
        catch (Exception e)
        {
            Logger.Warning("Failed to get events: " + e.Message);
        }

        return Enumerable.Empty<Event>();
    }

    public override ProcessData GetProcessDataIn()
    {
        return new ProcessData(_processData, _processDataValid);
    }

    public override ProcessData GetProcessDataOut()
    {
        // Take copes with a stored array shorter than PdoByteCount by returning only the bytes
        // present.
        return new ProcessData(_processDataOut.Take(PdoByteCount).ToArray(), true);
    }

    public override void SetProcessDataOut(byte[] data)
    {
        try
        {
            int result = _client.SetProcessDataOut(_masterId, _portIndex, data);
            CheckResponseResult(result);
        }
        catch (IoLinkException)
        {
            throw;
        }
        catch (IoLinkMasterCommunicationException)
        {
            throw;
        }
        catch (Exception e)
        {
            var exception = CommunicationErrorHandler.CreateExceptionForMethod(nameof(SetProcessDataOut), e);
            throw exception;
        }
    }

    public override byte[] ReadParameter(int index, int subIndex, int size)
    {
        try
        {
            var (result, value) = _client.ReadIndex(_masterId, _portIndex, index, subIndex);

            CheckResponseResult(result);

            // The status check above throws on failure, so only a successful read reaches this
            // return.
            return value!;
        }
        catch (IoLinkException)
        {
            throw;
        }
        catch (IoLinkMasterCommunicationException)
        {
            throw;
        }
        catch (Exception e)
        {
            var exception = CommunicationErrorHandler.CreateExceptionForMethod(nameof(ReadParameter), e);
            throw exception;
        }
    }

    public override void WriteParameter(int index, int subIndex, byte[] value)
    {
        try
        {
            int result = _client.WriteIndex(_masterId, _portIndex, index, subIndex, value);
            CheckResponseResult(result);
        }
        catch (IoLinkException)
        {
            throw;
        }
        catch (IoLinkMasterCommunicationException)
        {
            throw;
        }
        catch (Exception e)
        {
            var exception = CommunicationErrorHandler.CreateExceptionForMethod(nameof(WriteParameter), e);
            throw exception;
        }
    }

    /// <summary>
    /// Called by MasterApi.CyclicTask. A failing state code or an unmapped device state throws out
    /// of this method, and the rest of the update is skipped.
    /// </summary>
    public void TriggerUpdate()
    {
        var (resultState, deviceState) = _client.GetState(_masterId, _portIndex);
        CheckResponseResult(resultState);

        var newState = ToOperationalState(deviceState);
        // UpdateState runs only on a change, so an unchanged state is not reported again.
        if (newState != OperationalState)
        {
            OperationalState = UpdateState(newState);
        }

        if (OperationalState == OperationalState.PortStateOperate)
        {
            var (result, processData, valid) = _client.GetProcessDataIn(_masterId, _portIndex);
            CheckResponseResult(result);

            _processData = processData;
            _processDataValid = valid;

            UpdateProcessData(processData, valid);

            // The check needs more than one second since the last poll. At 0.9 s it is skipped,
            // and at 1.2 s it polls and resets the timestamp.
            var diff = DateTime.Now.Subtract(_lastEventCheck);
            if (diff.TotalSeconds > 1)
            {
                UpdateProcessDataOut();

                var events = GetEvents();
                foreach (var iolEvent in events)
                {
                    EventsOccured?.Invoke(this, new EventOccuredEventArgs(iolEvent));
                }

                _lastEventCheck = DateTime.Now;
            }
        }
    }

    public void Dispose()
    {
        OperationalState = OperationalState.PortStateFault;
    }

    protected override void SetDeviceOperational(DeviceInfo deviceInfo)
    {
    }

    /// <summary>
    /// A code defined in Error other than OK becomes an IoLinkMasterCommunicationException named
    /// after the enum member. A code outside the enum is turned into an exception by
    /// CommunicationErrorHandler.
    /// </summary>
    private void CheckResponseResult(int result)
    {
        if (Enum.IsDefined(typeof(Error), result))
        {
            var error = (Error)result;

            if (error == Error.OK)
            {
                return;
            }

            throw new IoLinkMasterCommunicationException(result, error.ToString());
        }

        var exception = CommunicationErrorHandler.CreateException(result);
        throw exception;
    }

    /// <summary>
    /// Device states 0, 2 and 128 all map to fault. Any value not listed throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private OperationalState ToOperationalState(int deviceState)
    {
        switch (deviceState)
        {
            case 0:
                return OperationalState.PortStateFault;
            case 1: //Operate
                return OperationalState.PortStateOperate;
            case 2:
                return OperationalState.PortStateFault;
            case 16:
                return OperationalState.PortStateDigitalInput;
            case 128:
                return OperationalState.PortStateFault;
            default: throw new ArgumentOutOfRangeException();
        }
    }


    private Event MapEvent(int mode, int type, int instance, int code)
    {
        return new Event(MapMode(mode), MapInstance(instance), MapType(type), code, DateTime.Now);
    }

    private EventInstance MapInstance(int instance)
    {
        switch (instance)
        {
            case 0: return EventInstance.Unknown;
            case 1: return EventInstance.Application;
            case 2: return EventInstance.System;
            case 3: return EventInstance.Communication;
            case 4: return EventInstance.Process;
        }

        throw new ArgumentException(nameof(instance));
    }

    private EventType MapType(int type)
    {
        switch (type)
        {
            // Type values are 16, 32 and 48.
            case 1 << 4: return EventType.Notification;
            case 2 << 4: return EventType.Warning;
            case 3 << 4: return EventType.Error;
        }

        throw new ArgumentException(nameof(type));
    }

    private EventMode MapMode(int mode)
    {
        switch (mode)
        {
            // Mode values are 64, 128 and 192.
            case 1 << 6: return EventMode.Appears;
            case 2 << 6: return EventMode.Disappears;
            case 3 << 6: return EventMode.SingleShot;
        }

        throw new ArgumentException(nameof(mode));
    }

    private void UpdateProcessDataOut()
    {
        var (result, data) = _client.GetProcessDataOut(_masterId, _portIndex);

        // The cached output is replaced only when the result is 0; on any other code the previous
        // bytes stay.
        if (result == 0)
        {
            _processDataOut = data!;
        }
    }
}
