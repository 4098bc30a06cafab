/*
 * Server command specifiers; the numbers differ from the client enum, so 0 is
 * UploadSegmentResponse here.
 */
namespace Ralrarex.Common.Devices.CanOpen.Sdo;

public enum SdoServerCommand : byte
{
    UploadSegmentResponse = 0,
    DownloadSegmentResponse = 1,
    InitiateUploadResponse = 2,
    InitiateDownloadResponse = 3,
    AbortTransfer = 4,
    BlockDownload = 5,
    BlockUpload = 6,
    Unknown = 255
}
