/*
 * Exposes USB IO-Link masters from the clsTMGIOLUSBIF20 library both as ITmgApi methods and as
 * gRPC overrides of Iol.IolBase; each gRPC handler unwraps its request, calls the matching method
 * and wraps the result. Connect finds a master by its COM name, initializes it and stores it under
 * a new integer id in _connectedMasters. Later calls pass that id plus a port index, which GetPort
 * resolves to a library port object. The port methods lock on that object and report failure with
 * error code -1 and null, 0 or false instead of throwing. Disconnect and Dispose deinitialize
 * masters, and the gRPC Close call runs the action given to the constructor.
 */
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using JALVARIO;

namespace Ralrarex.Plugin.IoLinkMasters.TmgServer;

public class TmgProxy : Iol.IolBase, ITmgApi
{
    private static readonly ILogger Logger = Logger<TmgProxy>.Create();
    /// <summary>
    /// Invoked only by the gRPC Close handler, which also tolerates a null action.
    /// </summary>
    private readonly Action _shutdownAction;

    public TmgProxy(Action shutdownAction)
    {
        _shutdownAction = shutdownAction;
    }

    /// <summary>
    /// Maps ids handed out by Connect to library master objects. An entry exists only for masters
    /// whose InitializeMaster succeeded, and every id-based call is resolved through this map.
    /// </summary>
    private readonly Dictionary<int, clsTMGIOLUSBIF20.clsUSBIOLMaster> _connectedMasters = new();
    /// <summary>
    /// A single library instance, used here only to enumerate the attached masters.
    /// </summary>
    private readonly clsTMGIOLUSBIF20 _tmg = new();

    /// <summary>
    /// Returns the names the library enumerates; if enumeration throws, the exception is logged and
    /// an empty or partial list is returned instead.
    /// </summary>
    public IEnumerable<string> GetAvailableMasters()
    {
        var result = new List<string>();
        try
        {
            var masters = _tmg.GetUSBMaster();
            result.AddRange(masters.Select(m => m.Name));
        }
        catch (Exception e)
        {
            Logger.Error(e, "GetAvailableMasters");
        }

        return result;
    }

    /// <summary>
    /// Returns a positive id for the named master, reusing the existing id when it is already
    /// connected. Returns 0 when the name has no COM prefix, no enumerated master has that name,
    /// initialization fails or an exception is thrown. Example: "COM7 (IO-Link)" matches "COM7", so
    /// the master named exactly "COM7" is connected.
    /// </summary>
    public int Connect(string masterName)
    {
        try
        {
            var masters = _tmg.GetUSBMaster();
            // Only a leading COM followed by 1 to 4 digits is kept; a name without it returns 0
            // without being logged.
            var match = Regex.Match(masterName, "^COM\\d{1,4}");
            if (match.Success)
            {
                var master = masters.FirstOrDefault(m => m.Name == match.Value);
                if (master != null)
                {
                    // Lookup, initialization and insertion run under one lock, so two concurrent
                    // Connect calls for the same master cannot both initialize it and receive
                    // different ids.
                    lock (_connectedMasters)
                    {
                        // The existing entry is compared with the matched prefix, so a name with a
                        // suffix finds the master already connected; a default pair has key 0,
                        // which no connected master uses.
                        var connected = _connectedMasters.FirstOrDefault(m => m.Value.Name == match.Value);
                        if (connected.Key != 0 && connected.Value != null)
                        {
                            return connected.Key;
                        }

                        // InitializeMaster can block for about two seconds while it waits for the
                        // device, and the lock is held the whole time.
                        if (InitializeMaster(master))
                        {
                            int id = NextId();
                            _connectedMasters.Add(id, master);
                            return id;
                        }
                    }
                }
                else
                {
                    Logger.Error("Connect failed: " + masterName);
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            Logger.Error(e, "Connect\t" + masterName);
        }

        return 0;
    }


    /// <summary>
    /// Unknown ids are ignored. After removal the id no longer resolves, so port calls that use it
    /// return -1.
    /// </summary>
    public void Disconnect(int masterId)
    {
        if (_connectedMasters.TryGetValue(masterId, out var master))
        {
            DeInitializeMaster(master);
            _connectedMasters.Remove(masterId);
        }
    }

    /// <summary>
    /// Reads the inputs first so that DeviceState reflects the latest read; the status of that read
    /// becomes errorCode. An unknown master or port, or an exception, gives errorCode -1 and state
    /// 0.
    /// </summary>
    public int GetPortState(int masterId, int portIndex, out int errorCode)
    {
        var port = GetPort(masterId, portIndex);
        if (port != null)
        {
            // Locking the port object serializes library access for one port across concurrent
            // gRPC calls.
            lock (port)
            {
                try
                {
                    errorCode = (int)port.IOL_ReadInputs();

                    return (int)port.DeviceState.DeviceState;
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"GetPortState {masterId} {portIndex}");
                }
            }
        }

        errorCode = -1;
        return 0;
    }

    /// <summary>
    /// Follows the same pattern as GetPortState, but after the input read it returns the configured
    /// mode from the port configuration.
    /// </summary>
    public int GetMode(int masterId, int portIndex, out int errorCode)
    {
        var port = GetPort(masterId, portIndex);
        if (port != null)
        {
            lock (port)
            {
                try
                {
                    errorCode = (int)port.IOL_ReadInputs();

                    return (int)port.Configuration.ConfiguredMode;
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"GetMode {masterId} {portIndex}");
                }
            }
        }

        errorCode = -1;
        return 0;
    }

    public (byte[]? Data, bool Valid) GetProcessDataIn(int masterId, int portIndex, out int errorCode)
    {
        var port = GetPort(masterId, portIndex);
        if (port != null)
        {
            lock (port)
            {
                try
                {
                    errorCode = (int)port.IOL_ReadInputs();
                    var rawData = port.Inputs.Data;
                    // Trims the input buffer to the length the port reports; for example, a
                    // 32-byte buffer with Length 2 yields 2 bytes. A null buffer gives null data,
                    // while errorCode still carries the read status.
                    var pd = rawData?.Take((int)port.Inputs.Length).ToArray();
                    // Valid comes from the device state refreshed by the read above.
                    return (pd, port.DeviceState.PDValid);
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"GetProcessDataIn {masterId} {portIndex}");
                }
            }
        }

        errorCode = -1;
        return (null, false);
    }

    /// <summary>
    /// Reads the outputs back from the port and trims them to the reported output length, in the
    /// same way as the input path.
    /// </summary>
    public byte[]? GetProcessDataOut(int masterId, int portIndex, out int errorCode)
    {
        var port = GetPort(masterId, portIndex);
        if (port != null)
        {
            lock (port)
            {
                try
                {
                    errorCode = (int)port.IOL_ReadOutputs();
                    var rawData = port.Outputs.Data;
                    var pd = rawData?.Take((int)port.Outputs.Length).ToArray();
                    return pd;
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"GetProcessDataOut {masterId} {portIndex}");
                }
            }
        }

        errorCode = -1;
        return null;
    }

    public void SetProcessDataOut(int masterId, int portIndex, byte[] data, out int errorCode)
    {
        var port = GetPort(masterId, portIndex);
        if (port != null)
        {
            lock (port)
            {
                try
                {
                    // Overwrites only the start of the existing output buffer, leaving later bytes
                    // unchanged, and then writes. Data longer than the buffer makes CopyTo throw,
                    // which is logged and reported as -1.
                    data.CopyTo(port.Outputs.Data, 0);
                    errorCode = (int)port.IOL_WriteOutputs();
                    return;
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"SetProcessDataOut {masterId} {portIndex} {ByteArrayToString(data)}");
                }
            }
        }

        errorCode = -1;
    }

    /// <summary>
    /// iolinkResult is set before the port check so that it is assigned on every path and is
    /// definitely assigned before it is passed by ref. On success the library fills bArray and
    /// iolinkResult, and its return status becomes errorCode.
    /// </summary>
    public byte[]? ReadIndex(int masterId, int portIndex, int index, int subIndex, out int errorCode,
        out int iolinkResult)
    {
        var port = GetPort(masterId, portIndex);
        iolinkResult = 0;
        if (port != null)
        {
            try
            {
                lock (port)
                {
                    byte[]? bArray = null;
                    errorCode = (int)port.IOL_ReadReq(index, subIndex, ref bArray, ref iolinkResult);
                    return bArray;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"ReadIndex {masterId} {portIndex} {index} {subIndex}");
            }
        }

        errorCode = -1;
        return null;
    }

    /// <summary>
    /// data is passed by ref, so the library call can replace this method's parameter reference;
    /// the caller's array variable is unaffected.
    /// </summary>
    public void WriteIndex(int masterId, int portIndex, int index, int subIndex, byte[] data, out int errorCode,
        out int iolinkResult)
    {
        var port = GetPort(masterId, portIndex);
        iolinkResult = 0;
        if (port != null)
        {
            try
            {
                lock (port)
                {
                    errorCode = (int)port.IOL_WriteReq(index, subIndex, ref data, ref iolinkResult);
                }

                return;
            }
            catch (Exception e)
            {
                Logger.Error(e, $"WriteIndex {masterId} {portIndex} {index} {subIndex} {ByteArrayToString(data)}");
            }
        }

        errorCode = -1;
    }


    #region IDisposable

    /// <summary>
    /// Deinitializes every connected master. DeInitializeMaster catches and logs library
    /// exceptions, so one failing master does not stop the others.
    /// </summary>
    public void Dispose()
    {
        foreach (var master in _connectedMasters)
        {
            DeInitializeMaster(master.Value);
        }
    }

    #endregion

    #region grpc

    /// <summary>
    /// Returns immediately after invoking the shutdown action; nothing here waits for the shutdown
    /// to complete.
    /// </summary>
    public override Task<Empty> Close(Empty request, ServerCallContext context)
    {
        Logger.Debug("Close requested");
        _shutdownAction?.Invoke();
        return Task.FromResult(new Empty());
    }

    public override Task<ComPorts> GetMasters(NoParameters request, ServerCallContext context)
    {
        ComPorts result = new ComPorts();
        result.Names.AddRange(GetAvailableMasters());
        Logger.Debug("GetMasters returns " + string.Join(",", result.Names));
        return Task.FromResult(result);
    }

    /// <summary>
    /// Returns an empty response when the id is unknown or no serial port matches the master's
    /// name.
    /// </summary>
    public override Task<GetMasterInfoResponse> GetMasterInfo(GetMasterInfoRequest request, ServerCallContext context)
    {
        var masterId = request.MasterId;
        if (_connectedMasters.ContainsKey(masterId))
        {
            var master = _connectedMasters[masterId];
            var serialPortInfo = SerialPortInfo.GetSerialPortInfos()
                .FirstOrDefault(s => s.Name.Contains("("+ master.Name + ")"));
            if (serialPortInfo != null)
            {
                var info = new GetMasterInfoResponse
                {
                    Name = serialPortInfo.Name, 
                    SerialNumber = serialPortInfo.DeviceId.Split('\\').LastOrDefault()?? Guid.NewGuid().ToString()
                };
                // Version is the firmware and IO-Link stack revisions joined by "_", for example
                // "1.2_3.4".
                info.Version = master.RevisionFirmware + "_" + master.RevisionIOLStack;
                return Task.FromResult(info);
            }
        }

        return Task.FromResult(new GetMasterInfoResponse());
    }
 
    /// <summary>
    /// The result is the id from Connect, so 0 signals failure to the client.
    /// </summary>
    public override Task<ConnectResponse> Connect(ConnectRequest request, ServerCallContext context)
    {
        var result = Connect(request.Name);
        
        return Task.FromResult(new ConnectResponse { Result = result });
    }

    public override Task<GetProcessDataInResponse> GetProcessDataIn(GetProcessDataInRequest request,
        ServerCallContext context)
    {
        var sw = Stopwatch.StartNew();

        var (pd, valid) = GetProcessDataIn(request.MasterId, request.PortIndex, out var errorCode);
        // A failed read returns null data, so it is replaced with an empty array before being
        // copied into the ByteString.
        pd ??= Array.Empty<byte>();

        sw.Stop();

        return Task.FromResult(new GetProcessDataInResponse
        {
            ProcessData = ByteString.CopyFrom(pd),
            Valid = valid,
            Result = errorCode
        });
    }

    public override Task<GetProcessDataOutResponse> GetProcessDataOut(GetProcessDataOutRequest request,
        ServerCallContext context)
    {
        var pd = GetProcessDataOut(request.MasterId, request.PortIndex, out var errorCode);
        pd ??= Array.Empty<byte>();
        return Task.FromResult(new GetProcessDataOutResponse
        {
            ProcessData = ByteString.CopyFrom(pd),
            Result = errorCode
        });
    }

    public override Task<SetProcessDataOutResponse> SetProcessDataOut(SetProcessDataOutRequest request,
        ServerCallContext context)
    {
        // ToByteArray copies the request bytes into a fresh array, which SetProcessDataOut then
        // copies into the port buffer.
        SetProcessDataOut(request.MasterId, request.PortIndex, request.Data.ToByteArray(), out var errorCode);

        return Task.FromResult(new SetProcessDataOutResponse
        {
            Result = errorCode
        });
    }

    public override Task<GetStateResponse> GetState(GetStateRequest request, ServerCallContext context)
    {
        var state = GetPortState(request.MasterId, request.PortIndex, out var errorCode);

        return Task.FromResult(new GetStateResponse
        {
            State = state,
            Result = errorCode
        });
    }

    public override Task<ReadIndexResponse> ReadIndex(ReadIndexRequest request, ServerCallContext context)
    {
        Logger.Debug($"ReadIndex: {request.MasterId}\t{request.Index}.{request.SubIndex}");
        var data = ReadIndex(request.MasterId, request.PortIndex, request.Index, request.SubIndex, out var errorCode,
            out var iolinkResult);
        data ??= Array.Empty<byte>();
        // errorCode is the library status, while iolinkResult is the separate IO-Link result that
        // the read request filled in.
        Logger.Debug($"ReadIndex result: {errorCode}\t{iolinkResult}");
        return Task.FromResult(new ReadIndexResponse()
        {
            Data = ByteString.CopyFrom(data),
            Result = errorCode,
            Iolinkresult = iolinkResult
        });
    }

    public override Task<WriteIndexResponse> WriteIndex(WriteIndexRequest request, ServerCallContext context)
    {
        Logger.Debug($"WriteIndex: {request.MasterId}\t{request.Index}.{request.SubIndex}\t{ByteArrayToString(request.Data.ToByteArray())}");
        WriteIndex(request.MasterId, request.PortIndex, request.Index, request.SubIndex, request.Data.ToByteArray(), out var errorCode,
            out var iolinkResult);
        Logger.Debug($"WriteIndex result: {errorCode}\t{iolinkResult}");
        return Task.FromResult(new WriteIndexResponse()
        {
            Result = errorCode,
            Iolinkresult = iolinkResult
        });
    }

    /// <summary>
    /// Event data is gathered synchronously by the helper below and wrapped in a completed task.
    /// </summary>
    public override Task<GetEventsResponse> GetEvents(GetEventsRequest request, ServerCallContext context)
    {
        return Task.FromResult(GetEvents(request.MasterId, request.PortIndex));
    }

    /// <summary>
    /// Streams input process data on a thread-pool task until the client cancels. Each pass reads
    /// the port and sends only the bytes, discarding the validity flag and the error code.
    /// </summary>
    public override async Task StreamProcessData(GetProcessDataInRequest request,
        IServerStreamWriter<GetProcessDataInResponse> responseStream, ServerCallContext context)
    {
        Console.WriteLine($"Start streaming {request.MasterId}");

        await Task.Run(async () =>
        {
            // No delay is applied between passes, so reads follow one another as fast as the port
            // lock and the stream writes allow.
            while (!context.CancellationToken.IsCancellationRequested)
            {
                var (pd, _) = GetProcessDataIn(request.MasterId, request.PortIndex, out var _);
                await responseStream.WriteAsync(new GetProcessDataInResponse
                {
                    ProcessData = ByteString.CopyFrom(pd)
                });
            }

            Console.WriteLine("IsCancellationRequested");
        });
    }

    public override Task<DisconnectResponse> Disconnect(DisconnectRequest request, ServerCallContext context)
    {
        Logger.Debug($">>\tDisconnect\t{request.MasterId}");
        Disconnect(request.MasterId);
        return Task.FromResult(new DisconnectResponse());
    }

    #endregion

    /// <summary>
    /// Shared by every TmgProxy instance and advanced only by NextId.
    /// </summary>
    private static int _id;

    #region EventHandling

    /// <summary>
    /// Returns -1 when the master or port is unknown. Otherwise it returns either the library
    /// status of reading one event together with that event's fields, or the library's no-event
    /// code.
    /// </summary>
    public GetEventsResponse GetEvents(int masterId, int portIndex)
    {
        var master = GetMaster(masterId);
        var port = GetPort(masterId, portIndex);
        var result = new GetEventsResponse();
        if (master != null && port != null)
        {
            lock (port)
            {
                // Refreshes the device state so that EventAvailable reflects the latest input
                // read.
                port.IOL_ReadInputs();
                if (port.DeviceState.EventAvailable)
                {
                    // IOL_ReadEvent fills master.LastEvent and takes the port's device state by
                    // ref; the fields below are copied from LastEvent afterwards.
                    result.Result = (int)master.LastEvent.IOL_ReadEvent(ref port.DeviceState);
                    result.Mode = (int)master.LastEvent.Mode;
                    result.Type = (int)master.LastEvent.Type;
                    result.Code = (int)master.LastEvent.EventCode;
                    result.Instance = (int)master.LastEvent.Instance;
                }
                else
                {
                    result.Result = (int)clsTMGIOLUSBIF20.eError.IOL_E_NO_EVT;

                }
            }
        }
        else
            result.Result = -1;

        return result;
    }

    #endregion

    #region Helpers

    private clsTMGIOLUSBIF20.clsUSBIOLMaster? GetMaster(int masterId)
    {
        if (_connectedMasters.ContainsKey(masterId))
            return _connectedMasters[masterId];
        return null;
    }

    /// <summary>
    /// Returns null for an unknown id or an index outside the master's port array. For example,
    /// with two ports, indexes 0 and 1 resolve, while -1 or 2 give null.
    /// </summary>
    private clsTMGIOLUSBIF20.clsPort? GetPort(int masterId, int portIndex)
    {
        if (_connectedMasters.ContainsKey(masterId))
        {
            var master = _connectedMasters[masterId];
            if (portIndex >= 0 && master.Port.Length > portIndex) return master.Port[portIndex];
        }

        return null;
    }

    /// <summary>
    /// Creates the master and configures only port 0 for IO-Link autostart. It returns true once
    /// that configuration succeeds, even if the device never reaches the operate state; a create
    /// failure or an exception returns false.
    /// </summary>
    private bool InitializeMaster(clsTMGIOLUSBIF20.clsUSBIOLMaster master)
    {
        if (master == null)
            return false;

        Logger.Info("Create master " + master.Name);
        var masterResult = clsTMGIOLUSBIF20.eError.IOL_E_NONE;

        try
        {
            masterResult = master.IOL_Create();
        }
        catch (Exception e)
        {
            masterResult = clsTMGIOLUSBIF20.eError.IOL_E_GENERIC;
            Logger.Error(e, $"Error in InitializeMaster " + master.Name);
        }

        if (masterResult == clsTMGIOLUSBIF20.eError.IOL_E_NONE)
        {
            master.Port[0].Configuration.Clear();
            master.Port[0].Configuration.ConfiguredMode =
                clsTMGIOLUSBIF20.eConfiguredMode.IOL_CFGMOD_IOLINK_AUTOSTART;
            var portResult = master.Port[0].Configuration.IOL_SetPortConfig();
            if (portResult == clsTMGIOLUSBIF20.eError.IOL_E_NONE)
            {
                // Polls up to 20 times at 100 ms intervals, about two seconds in total, and stops
                // early once the device reports the operate state.
                for (var j = 0; j < 20; j++)
                {
                    Thread.Sleep(100);
                    master.Port[0].IOL_ReadInputs();
                    if (master.Port[0].DeviceState.DeviceState == clsTMGIOLUSBIF20.eDeviceState.IOL_DEVST_OP)
                        break;
                }

                // Reads the port mode once after polling, whether or not the operate state was
                // reached.
                master.Port[0].Mode.IOL_GetMode(false);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Deactivates ports 0 and 1 and then destroys the master; any exception is logged as a warning
    /// and not rethrown.
    /// </summary>
    private void DeInitializeMaster(clsTMGIOLUSBIF20.clsUSBIOLMaster master)
    {
        if (master == null)
            return;

        Logger.Info("Deactivate master " + master.Name);
        // Starting from the no-error value means that an exception thrown before IOL_Destroy
        // returns produces only the exception warning.
        var masterResult = clsTMGIOLUSBIF20.eError.IOL_E_NONE;

        try
        {
            master.Port[0].Configuration.Deactivate();
            master.Port[1].Configuration.Deactivate();
            masterResult = master.IOL_Destroy();
        }
        catch (Exception e)
        {
            Logger.Warning("Failed to deactivate master " + master.Name + ": " + e.Message);
        }

        if (masterResult != clsTMGIOLUSBIF20.eError.IOL_E_NONE)
            Logger.Warning($"IOL_Destroy failed for master {master.Name} with return code: {masterResult}");
    }

    /// <summary>
    /// Pre-increments, so the first id is 1 and 0 stays free as Connect's failure value; ids are
    /// not reused after Disconnect.
    /// </summary>
    private static int NextId()
    {
        _id++;
        return _id;
    }

    /// <summary>
    /// Formats each byte as two lowercase hex digits with no separator; for example, {0x0A, 0xFF}
    /// gives "0aff", and an empty array gives "".
    /// </summary>
    public static string ByteArrayToString(byte[] ba)
    {
        StringBuilder hex = new StringBuilder(ba.Length * 2);
        foreach (byte b in ba)
        {
            hex.AppendFormat("{0:x2}", b);
        }

        return hex.ToString();
    }

    #endregion
}
