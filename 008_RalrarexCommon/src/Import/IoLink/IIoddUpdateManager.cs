/*
 * Records installs and uses of an IODD per vendor and device id.
 */
namespace Ralrarex.Common.Import.IoLink;

public interface IIoddUpdateManager
{
    void TrackIoddInstall( int vendorId, int deviceId );
    void TrackIoddUsage( int vendorId, int deviceId );
}
