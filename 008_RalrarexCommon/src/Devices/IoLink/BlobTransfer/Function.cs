/*
 * Blob transfer function codes; none is zero, so default(Function) names no member.
 */
namespace Ralrarex.Common.Devices.IoLink.BlobTransfer;

public enum Function
{       
    BlobInfoRead = 0x10,
    BlobInfoWrite = 0x11,
    BlobSegment = 0x20,
    BlobLast = 0x30,
    BlobCrc = 0x40,
    BlobAbort = 0xF0,
    BlobStart = 0xF1,
    BlobFinish = 0xF2,
}
