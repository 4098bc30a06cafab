/*
 * Adapts the Iol.IolClient stub to IClientWrapper: each method packs its arguments into a request
 * message, makes the remote call and unpacks the response into plain ints, strings, byte arrays
 * and tuples. Every call except ConnectAsync and GetMastersAsync blocks until the reply arrives.
 * Most results lead with an int status code. PortApi checks these codes, and MasterApi treats a
 * positive Connect result as the master id it passes back into every later call. Id is set once by
 * the constructor and is never changed here.
 */
using System.Linq;
using Google.Protobuf;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero;

public class ClientWrapper : IClientWrapper
{
    private readonly Iol.IolClient _client;

    public ClientWrapper(string id, Iol.IolClient client)
    {
        Id = id;
        _client = client;
    }

    public string Id { get; }

    /// <summary>
    /// Returns the reply's Result unchanged, so the caller must tell a master id from a failure
    /// code; MasterApi accepts only values above zero.
    /// </summary>
    public int Connect(string comPort)
    {
        return _client.Connect(new ConnectRequest
        {
            Name = comPort
        }).Result;
    }

    public async Task<int> ConnectAsync(string comPort)
    {
        return (await _client.ConnectAsync(new ConnectRequest
        {
            Name = comPort
        })).Result;
    }

    /// <summary>
    /// A null Names field yields null rather than an empty array; ToArray copies the repeated field
    /// into a new array.
    /// </summary>
    public string[]? GetMasters()
    {
        var getMastersAsync = _client.GetMasters(new NoParameters());
        return getMastersAsync.Names?.ToArray();
    }

    public async Task<string[]?> GetMastersAsync()
    {
        var getMastersAsync = await _client.GetMastersAsync(new NoParameters());
        return getMastersAsync.Names?.ToArray();
    }

    /// <summary>
    /// Tuple order is result, mode, type, instance, code, which is the order PortApi destructures
    /// before mapping mode, type and instance to enums.
    /// </summary>
    public (int, int, int, int, int) GetEvents(int masterId, int portIndex)
    {
        var eventResult = _client.GetEvents(new GetEventsRequest
        {
            MasterId = masterId,
            PortIndex = portIndex
        });

        return (eventResult.Result, eventResult.Mode, eventResult.Type, eventResult.Instance, eventResult.Code);
    }

    public (int, int) GetState(int masterId, int portIndex)
    {
        var getStateResponse = _client.GetState(new GetStateRequest
        {
            MasterId = masterId,
            PortIndex = portIndex
        });

        return (getStateResponse.Result, getStateResponse.State);
    }

    /// <summary>
    /// A null Data field gives a null array next to the status code, so callers check the code
    /// before using the bytes.
    /// </summary>
    public (int, byte[]?) ReadIndex(int masterId, int portIndex, int index, int subIndex)
    {
        var readIndexResponse = _client.ReadIndex(new ReadIndexRequest
        {
            MasterId = masterId,
            PortIndex = portIndex,
            Index = index,
            SubIndex = subIndex
        });

        return (readIndexResponse.Result, readIndexResponse.Data?.ToByteArray());
    }

    public (int, byte[]?, bool) GetProcessDataIn(int masterId, int portIndex)
    {
        var getProcessDataInResponse = _client.GetProcessDataIn(new GetProcessDataInRequest
        {
            MasterId = masterId,
            PortIndex = portIndex
        });

        return (getProcessDataInResponse.Result, getProcessDataInResponse.ProcessData?.ToByteArray(),
            getProcessDataInResponse.Valid);
    }

    public (int, byte[]?) GetProcessDataOut(int masterId, int portIndex)
    {
        var getProcessDataOutResponse = _client.GetProcessDataOut(new GetProcessDataOutRequest
        {
            MasterId = masterId,
            PortIndex = portIndex
        });

        return (getProcessDataOutResponse.Result, getProcessDataOutResponse.ProcessData?.ToByteArray());
    }

    /// <summary>
    /// ByteString.CopyFrom copies the array, so changes the caller makes to data after this call do
    /// not alter the request.
    /// </summary>
    public int SetProcessDataOut(int masterId, int portIndex, byte[] data)
    {
        return _client.SetProcessDataOut(new SetProcessDataOutRequest
        {
            MasterId = masterId,
            Data = ByteString.CopyFrom(data),
            PortIndex = portIndex
        }).Result;
    }

    public int WriteIndex(int masterId, int portIndex, int index, int subIndex, byte[] data)
    {
        var writeIndexResponse = _client.WriteIndex(new WriteIndexRequest
        {
            MasterId = masterId,
            PortIndex = portIndex,
            Index = index,
            SubIndex = subIndex,
            Data = ByteString.CopyFrom(data)
        });

        return writeIndexResponse.Result;
    }

    /// <summary>
    /// No status code comes back here; the three strings are returned as they arrive in the reply.
    /// </summary>
    public (string, string, string) GetMasterInfo(int masterId)
    {
        var result = _client.GetMasterInfo(new GetMasterInfoRequest
        {
            MasterId = masterId
        });

        return (result.Name, result.Version, result.SerialNumber);
    }

    /// <summary>
    /// The reply is discarded, so a failed disconnect gives no result code to the caller.
    /// </summary>
    public void Disconnect(int masterId)
    {
        _client.Disconnect(new DisconnectRequest
        {
            MasterId = masterId
        });
    }
}
