using System;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen.Sdo;

/// <summary>
/// Downloads a value to an object: expedited for up to four bytes, else in segments of seven
/// bytes with an alternating toggle bit, the size indicated first.
/// </summary>
public class SdoWriteOperation : SdoOperation, ISdoWriteOperation
{
    private readonly byte[] _value;

    public SdoWriteOperation(ICanChannel canChannel, byte nodeId, ushort index, byte subIndex, byte[] value, TimeSpan timeout)
        : base(canChannel, nodeId, index, subIndex, timeout)
    {
        _value = value;
    }

    public Task Execute() => Run(Download);

    private async Task<bool> Download()
    {
        const byte initiate = (byte)SdoClientCommand.InitiateDownloadRequest << 5;
        if (_value.Length is > 0 and <= 4)
        {
            // Expedited, size indicated: n is the number of bytes that hold no data.
            await Request((byte)(initiate | (4 - _value.Length) << 2 | 0x03), _value, SdoServerCommand.InitiateDownloadResponse)
                .ConfigureAwait(false);
            return true;
        }

        await Request(initiate | 0x01, VariableDataConverter.UIntegerToBytes(4, (ulong)_value.Length), SdoServerCommand.InitiateDownloadResponse)
            .ConfigureAwait(false);
        var toggle = 0;
        for (var offset = 0; offset < _value.Length; offset += 7, toggle ^= 1)
        {
            var chunk = _value.Skip(offset).Take(7).ToArray();
            var last = offset + 7 >= _value.Length ? 1 : 0;
            var response = await Request((byte)((byte)SdoClientCommand.DownloadSegmentRequest << 5 | toggle << 4 | (7 - chunk.Length) << 1 | last),
                chunk, SdoServerCommand.DownloadSegmentResponse, false).ConfigureAwait(false);
            if ((response[0] >> 4 & 1) != toggle)
            {
                throw Abort(SdoAbortCode.Toggle_bit_not_alternated);
            }
        }

        return true;
    }
}
