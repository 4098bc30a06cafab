/*
 * Offers synchronous and asynchronous SDO reads and writes for one node. Each call makes an
 * operation from the factory and runs it through Transfer. Transfer holds an async lock so only
 * one transfer runs at a time, and whether the transfer succeeds or fails it raises
 * SdoTransferFinished with the frames the operation exchanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Nito.AsyncEx;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen.Sdo;

namespace Ralrarex.Common.Devices.CanOpen.Variables;

/// <summary>
/// Reads and writes the objects of one node by SDO, one transfer at a time (the node has one
/// server SDO), and reports each transfer when it has ended.
/// </summary>
public class SdoService : ISdoService
{
    private readonly ICanChannel _canChannel;
    private readonly byte _nodeId;
    private readonly ISdoOperationFactory _operationFactory;
    private readonly AsyncLock _lock = new();

    public SdoService(ICanChannel canChannel, int nodeId, ISdoOperationFactory operationFactory)
    {
        _canChannel = canChannel;
        // The node ID is truncated to a byte.
        _nodeId = (byte)nodeId;
        _operationFactory = operationFactory;
    }

    public event EventHandler<SdoTransferFinishedEventArgs> SdoTransferFinished;

    /// <summary>
    /// Task.Run starts the async transfer without the caller's synchronization context, so the
    /// blocking wait does not hold a context that the transfer would need to resume on.
    /// </summary>
    public byte[] ReadIndex(int index, int subIndex) => Task.Run(() => ReadIndexAsync(index, subIndex)).GetAwaiter().GetResult();

    public void WriteIndex(int index, int subIndex, byte[] value) => Task.Run(() => WriteIndexAsync(index, subIndex, value)).GetAwaiter().GetResult();

    public async Task<byte[]> ReadIndexAsync(int index, int subIndex)
    {
        var operation = _operationFactory.CreateReadOperation(_canChannel, _nodeId, (ushort)index, (byte)subIndex);
        // The frames are passed as a delegate so that the finally block in Transfer reads them
        // after the operation has ended.
        return await Transfer(index, subIndex, SdoDirection.Read, operation.Execute, () => operation.CanFrames).ConfigureAwait(false);
    }

    public async Task WriteIndexAsync(int index, int subIndex, byte[] value)
    {
        var operation = _operationFactory.CreateWriteOperation(_canChannel, _nodeId, (ushort)index, (byte)subIndex, value);
        await Transfer(index, subIndex, SdoDirection.Write, async () =>
        {
            await operation.Execute().ConfigureAwait(false);
            // The written value is returned only to fit Transfer's byte[] signature.
            return value;
        }, () => operation.CanFrames).ConfigureAwait(false);
    }

    private async Task<byte[]> Transfer(int index, int subIndex, SdoDirection direction, Func<Task<byte[]>> execute,
        Func<System.Collections.Generic.IEnumerable<Signals.Sample<CanFrame>>> canFrames)
    {
        SdoAbortCode? abortCode = null;
        try
        {
            using (await _lock.LockAsync().ConfigureAwait(false))
            {
                // Returning inside the using block releases the lock only after execute has
                // completed.
                return await execute().ConfigureAwait(false);
            }
        }
        catch (SdoAbortException e)
        {
            abortCode = e.AbortCode;
            // Only an SdoAbortException carries a code. Any other exception is still reported with
            // a null code and is rethrown unchanged.
            throw;
        }
        finally
        {
            var frames = canFrames().ToList();
            // The event uses the first frame's time, or DateTime.Now when no frame was exchanged.
            SdoTransferFinished?.Invoke(this, new SdoTransferFinishedEventArgs(new SdoEvent(
                frames.FirstOrDefault()?.AcquisitionTime ?? DateTime.Now, _nodeId, index, subIndex, direction, abortCode,
                frames.Select(f => f.Value).ToList())));
        }
    }
}
