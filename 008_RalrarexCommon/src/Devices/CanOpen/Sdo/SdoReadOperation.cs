/*
 * Performs an SDO upload inside SdoOperation.Run, which subscribes to the node's responses before
 * Upload sends the initiate request. An expedited answer returns its data at once. Otherwise
 * upload segment requests repeat, with the toggle bit flipping each time, until a segment carries
 * the last-segment bit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen.Sdo;

/// <summary>
/// Uploads an object: expedited when the node answers with up to four bytes, else in segments of
/// seven bytes with an alternating toggle bit.
/// </summary>
public class SdoReadOperation : SdoOperation, ISdoReadOperation
{
    public SdoReadOperation(ICanChannel canChannel, byte nodeId, ushort index, byte subIndex, TimeSpan timeout)
        : base(canChannel, nodeId, index, subIndex, timeout)
    {
    }

    public Task<byte[]> Execute() => Run(Upload);

    private async Task<byte[]> Upload()
    {
        var response = await Request((byte)SdoClientCommand.InitiateUploadRequest << 5, Array.Empty<byte>(),
            SdoServerCommand.InitiateUploadResponse).ConfigureAwait(false);
        var expedited = (response[0] & 0x02) != 0;
        var sizeIndicated = (response[0] & 0x01) != 0;
        if (expedited)
        {
            // Bits 2-3 count the unused bytes. Example: command 0x4B has n = 2, so bytes 4 and 5
            // are returned. Without the size bit, all four bytes are returned.
            var length = sizeIndicated ? 4 - ((response[0] >> 2) & 0x03) : 4;
            return response.Skip(4).Take(length).ToArray();
        }

        // The value -1 marks an unknown size, which skips the final length check.
        var size = sizeIndicated ? (long)VariableDataConverter.BytesToUInteger(response[4..8]) : -1;
        var data = new List<byte>();
        for (var toggle = 0; ; toggle ^= 1)
        {
            var segment = await Request((byte)((byte)SdoClientCommand.UploadSegmentRequest << 5 | toggle << 4), Array.Empty<byte>(),
                SdoServerCommand.UploadSegmentResponse, false).ConfigureAwait(false);
            if ((segment[0] >> 4 & 1) != toggle)
            {
                throw Abort(SdoAbortCode.Toggle_bit_not_alternated);
            }

            // Bits 1-3 count the unused bytes of the seven. Example: 0x0B has toggle 0, n = 5 and
            // the last bit set, so two data bytes are added and the upload ends.
            data.AddRange(segment.Skip(1).Take(7 - ((segment[0] >> 1) & 0x07)));
            if ((segment[0] & 0x01) != 0)
            {
                // When the initiate response indicated a size, the collected byte count must equal
                // it, or the client aborts.
                return size < 0 || size == data.Count ? data.ToArray() : throw Abort(SdoAbortCode.General_error);
            }
        }
    }
}
