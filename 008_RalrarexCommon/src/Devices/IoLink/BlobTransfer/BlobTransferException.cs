using System;

namespace Ralrarex.Common.Devices.IoLink.BlobTransfer;

/// <summary>
/// A BLOB transfer failed: the device answered out of turn, refused a request, or the data it sent
/// do not match the size or CRC it announced. The transfer has been aborted.
/// </summary>
public class BlobTransferException : Exception
{
    public BlobTransferException(string message, Exception innerException = null) : base(message, innerException)
    {
    }
}
