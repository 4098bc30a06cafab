using System;
using System.Linq;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink.BlobTransfer;

/// <summary>
/// The BLOB transfer's two ISDU objects on a device's port: the id of the BLOB to transfer and the
/// BLOB channel, whose requests and answers begin with their <see cref="Function"/> byte. Multi-byte
/// values go in IO-Link byte order (big-endian).
/// </summary>
public class BlobTransferApi
{
    public const int BlobIdIndex = 0x31;
    public const int BlobChannelIndex = 0x32;

    /// <summary>
    /// The longest ISDU a device answers with.
    /// </summary>
    private const int MaxIsduLength = 232;

    private readonly IPortApi _portApi;

    public BlobTransferApi(IPortApi portApi)
    {
        _portApi = portApi ?? throw new ArgumentNullException(nameof(portApi));
    }

    public void WriteBlobId(short blobId) => _portApi.WriteParameter(BlobIdIndex, 0, new[] { (byte)(blobId >> 8), (byte)blobId });

    public void Send(Function function) => _portApi.WriteParameter(BlobChannelIndex, 0, new[] { (byte)function });

    public (Function Function, byte[] Data) Receive()
    {
        var answer = _portApi.ReadParameter(BlobChannelIndex, 0, MaxIsduLength);
        if (answer == null || answer.Length == 0)
        {
            throw new BlobTransferException("The device answered the BLOB channel with no data.");
        }

        return ((Function)answer[0], answer.Skip(1).ToArray());
    }
}
