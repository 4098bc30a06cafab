using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nito.AsyncEx;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.CanOpen.Sdo;

/// <summary>
/// One SDO transfer (CiA 301) of a client with a node's default server SDO: requests go out on
/// 600h + node ID, responses come on 580h + node ID. A response that aborts the transfer ends it in
/// an <see cref="SdoAbortException"/> with the node's code; a response that does not come in time
/// or breaks the protocol is aborted by the client, with its code.
/// </summary>
public abstract class SdoOperation
{
    private readonly ICanChannel _canChannel;
    private readonly byte _nodeId;
    private readonly TimeSpan _timeout;
    private readonly List<Sample<CanFrame>> _canFrames = new();
    private readonly AsyncProducerConsumerQueue<Sample<CanFrame>> _responses = new();

    protected SdoOperation(ICanChannel canChannel, byte nodeId, ushort index, byte subIndex, TimeSpan timeout)
    {
        _canChannel = canChannel;
        _nodeId = nodeId;
        Index = index;
        SubIndex = subIndex;
        _timeout = timeout;
    }

    public ushort Index { get; }

    public byte SubIndex { get; }

    public IEnumerable<Sample<CanFrame>> CanFrames
    {
        get
        {
            lock (_canFrames)
            {
                return _canFrames.ToArray();
            }
        }
    }

    /// <summary>
    /// Runs the transfer on the node's SDO; the frames it exchanged are kept in CanFrames.
    /// </summary>
    protected async Task<T> Run<T>(Func<Task<T>> transfer)
    {
        using var subscription = _canChannel.Subscribe(sample =>
        {
            Keep(sample);
            _responses.Enqueue(sample);
        }, new CanMessageIdFilter(0x580u + _nodeId));
        return await transfer().ConfigureAwait(false);
    }

    /// <summary>
    /// Sends a request (its first byte the command, then index and sub-index) and waits for the
    /// response with the expected server command.
    /// </summary>
    protected async Task<byte[]> Request(byte command, byte[] payload, SdoServerCommand expected, bool withMultiplexer = true)
    {
        var request = new byte[8];
        request[0] = command;
        if (withMultiplexer)
        {
            request[1] = (byte)Index;
            request[2] = (byte)(Index >> 8);
            request[3] = SubIndex;
        }

        Array.Copy(payload, 0, request, withMultiplexer ? 4 : 1, payload.Length);
        Send(request);

        var response = await ReadResponse().ConfigureAwait(false);
        var serverCommand = (SdoServerCommand)(response[0] >> 5);
        if (serverCommand == SdoServerCommand.AbortTransfer)
        {
            var code = (int)VariableDataConverter.BytesToUInteger(response[4..8]);
            throw new SdoAbortException(Enum.IsDefined(typeof(SdoAbortCode), code) ? (SdoAbortCode)code : SdoAbortCode.Unknown);
        }

        if (serverCommand != expected)
        {
            throw Abort(SdoAbortCode.Client_server_command_specifier_not_valid_or_unknown);
        }

        return response;
    }

    /// <summary>
    /// Sends the abort of the transfer with the code and gives the exception that reports it.
    /// </summary>
    protected SdoAbortException Abort(SdoAbortCode code)
    {
        var abort = new byte[8];
        abort[0] = (byte)SdoClientCommand.AbortTransfer << 5;
        abort[1] = (byte)Index;
        abort[2] = (byte)(Index >> 8);
        abort[3] = SubIndex;
        VariableDataConverter.UIntegerToBytes(4, (ulong)code).CopyTo(abort, 4);
        Send(abort);
        return new SdoAbortException(code);
    }

    private void Send(byte[] data)
    {
        _canChannel.Send(0x600u + _nodeId, data, out var sent);
        Keep(sent);
    }

    private async Task<byte[]> ReadResponse()
    {
        var response = _responses.DequeueAsync();
        if (await Task.WhenAny(response, Task.Delay(_timeout)).ConfigureAwait(false) != response)
        {
            throw Abort(SdoAbortCode.SDO_protocol_timed_out);
        }

        var data = (await response.ConfigureAwait(false)).Value.Data;
        return data.Length >= 8 ? data : throw Abort(SdoAbortCode.General_error);
    }

    private void Keep(Sample<CanFrame> sample)
    {
        lock (_canFrames)
        {
            _canFrames.Add(sample);
        }
    }
}
