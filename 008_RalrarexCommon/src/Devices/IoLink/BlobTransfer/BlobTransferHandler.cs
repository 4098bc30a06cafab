using System;
using System.Collections.Generic;
using System.IO.Hashing;
using System.Threading.Tasks;

namespace Ralrarex.Common.Devices.IoLink.BlobTransfer;

/// <summary>
/// Reads a BLOB from a device: the BLOB's id is written, its info (the size, four bytes) read, then
/// the segments after the start request until the last one, then the CRC-32 of the whole (four
/// bytes); the transfer is finished. Anything else aborts it.
/// </summary>
public class BlobTransferHandler
{
    private readonly BlobTransferApi _blobTransferApi;

    public BlobTransferHandler(BlobTransferApi blobTransferApi)
    {
        _blobTransferApi = blobTransferApi ?? throw new ArgumentNullException(nameof(blobTransferApi));
    }

    public Task<byte[]> ReadBlobAsync(short blobId) => Task.Run(() => ReadBlob(blobId));

    private byte[] ReadBlob(short blobId)
    {
        try
        {
            _blobTransferApi.WriteBlobId(blobId);
            _blobTransferApi.Send(Function.BlobInfoRead);
            var size = ToUInt32(Expect(Function.BlobInfoRead));

            _blobTransferApi.Send(Function.BlobStart);
            var data = new List<byte>();
            while (true)
            {
                var (function, segment) = _blobTransferApi.Receive();
                if (function != Function.BlobSegment && function != Function.BlobLast)
                {
                    throw new BlobTransferException($"The device sent {function} where a segment was due.");
                }

                data.AddRange(segment);
                if (function == Function.BlobLast)
                {
                    break;
                }
            }

            var blob = data.ToArray();
            if (blob.Length != size)
            {
                throw new BlobTransferException($"BLOB {blobId}: {blob.Length} bytes received, {size} announced.");
            }

            if (ToUInt32(Expect(Function.BlobCrc)) != Crc32.HashToUInt32(blob))
            {
                throw new BlobTransferException($"BLOB {blobId}: the CRC does not match the data.");
            }

            _blobTransferApi.Send(Function.BlobFinish);
            return blob;
        }
        catch (Exception exception)
        {
            Abort();
            throw exception as BlobTransferException ?? new BlobTransferException($"Reading BLOB {blobId} failed.", exception);
        }
    }

    private byte[] Expect(Function expected)
    {
        var (function, data) = _blobTransferApi.Receive();
        if (function != expected || data.Length < 4)
        {
            throw new BlobTransferException($"The device sent {function} where {expected} was due.");
        }

        return data;
    }

    private static uint ToUInt32(byte[] data) => (uint)(data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3]);

    /// <summary>
    /// The device may refuse the abort (no transfer running); the transfer failed either way.
    /// </summary>
    private void Abort()
    {
        try
        {
            _blobTransferApi.Send(Function.BlobAbort);
        }
        catch (Exception)
        {
            // The original failure is reported.
        }
    }
}
