/*
 * Client command specifiers as byte values 0 to 6, with 255 named Unknown.
 */
namespace Ralrarex.Common.Devices.CanOpen.Sdo;

public enum SdoClientCommand : byte
{
    DownloadSegmentRequest = 0,
    InitiateDownloadRequest = 1,
    InitiateUploadRequest = 2,
    UploadSegmentRequest = 3,
    AbortTransfer = 4,
    BlockUpload = 5,
    BlockDownload = 6,
    Unknown = 255
}
